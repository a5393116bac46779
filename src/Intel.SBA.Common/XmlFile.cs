using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using Intel.SBA.Utils;

namespace Intel.SBA.Common
{
    /// <summary>
    /// Base of the configuration data classes: loads T from its XML file as plain XML, as the
    /// payload of a signed CertifiedXml envelope, or DPAPI-protected, and saves it back.
    /// A missing file gives a new T (written out unless the file must be signed) with
    /// NewFileCreated; a file that can't be read gives a new T with Corrupted.
    /// </summary>
    public class XmlFile<T> where T : XmlFile<T>, new()
    {
        /// <summary>
        /// Loads the stock file of the same name from the program's folder instead.
        /// </summary>
        public static bool LoadDefault { get; set; }

        /// <summary>
        /// Tries the file for the current culture ("name.{culture}.xml") before the file itself.
        /// </summary>
        public static bool Localized { get; set; }

        [XmlIgnore]
        public ConfigurationFileLoadStatus FileLoadStatus { get; private set; }

        [XmlIgnore]
        public string FullFileName { get; private set; }

        [XmlIgnore]
        public XmlFileSecurity Security { get; private set; }

        public static T Load(string fileName)
        {
            return Load(fileName, XmlFileSecurity.None);
        }

        public static T Load(string fileName, XmlFileSecurity security)
        {
            return Load(fileName, security, Localized);
        }

        public static T Load(string fileName, XmlFileSecurity security, bool localized)
        {
            if (LoadDefault)
                fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(fileName));
            if (localized)
            {
                CultureInfo culture = LocalizedMessages.Culture;
                string localizedName = Path.ChangeExtension(fileName, culture.Name + Path.GetExtension(fileName));
                if (File.Exists(localizedName))
                {
                    T localizedData = LoadFile(localizedName, security);
                    if (localizedData.FileLoadStatus == ConfigurationFileLoadStatus.OK)
                        return localizedData;
                    T data = LoadFile(fileName, security);
                    if (data.FileLoadStatus == ConfigurationFileLoadStatus.OK)
                        data.FileLoadStatus = ConfigurationFileLoadStatus.LocalizedVersionNotOK;
                    return data;
                }
            }
            return LoadFile(fileName, security);
        }

        /// <summary>
        /// Like Load, but a file that can't be read is logged and replaced by an empty one.
        /// </summary>
        public static T LoadOrClear(string fileName, XmlFileSecurity security, ILogger logger)
        {
            T data = Load(fileName, security);
            if (data.FileLoadStatus == ConfigurationFileLoadStatus.Corrupted)
            {
                if (logger != null)
                    logger.Error(string.Format("The file \"{0}\" could not be read and was cleared.", data.FullFileName));
                data.Save();
            }
            return data;
        }

        /// <summary>
        /// Writes this object to the file it was loaded from, with the same security. A signed
        /// file is written only by CertifiedXml.Sign.
        /// </summary>
        public void Save()
        {
            if (Security == XmlFileSecurity.Signed)
                throw new InvalidOperationException("A signed file can't be saved without its certificate.");
            var stream = new MemoryStream();
            new XmlSerializer(typeof(T)).Serialize(stream, this);
            byte[] bytes = stream.ToArray();
            if (Security == XmlFileSecurity.DpApi)
                bytes = ProtectedData.Protect(bytes, null, DataProtectionScope.LocalMachine);
            string folder = Path.GetDirectoryName(Path.GetFullPath(FullFileName));
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(FullFileName, bytes);
        }

        private static T LoadFile(string fileName, XmlFileSecurity security)
        {
            T data;
            var status = ConfigurationFileLoadStatus.OK;
            if (!File.Exists(fileName))
            {
                data = new T();
                status = ConfigurationFileLoadStatus.NewFileCreated;
            }
            else
            {
                try
                {
                    data = Read(fileName, security, ref status);
                }
                catch (Exception)
                {
                    data = null;
                    status = ConfigurationFileLoadStatus.Corrupted;
                }
                if (data == null)
                    data = new T();
            }
            data.FullFileName = fileName;
            data.Security = security;
            data.FileLoadStatus = status;
            if (status == ConfigurationFileLoadStatus.NewFileCreated && security != XmlFileSecurity.Signed)
                data.Save();
            return data;
        }

        private static T Read(string fileName, XmlFileSecurity security, ref ConfigurationFileLoadStatus status)
        {
            var serializer = new XmlSerializer(typeof(T));
            switch (security)
            {
                case XmlFileSecurity.Signed:
                    CertifiedXml certified = CertifiedXml.Load(fileName);
                    status = certified.ConfigurationFileLoadStatus;
                    if (status != ConfigurationFileLoadStatus.OK)
                        return null;
                    using (var reader = new XmlNodeReader(certified.XmlDocument))
                        return (T)serializer.Deserialize(reader);
                case XmlFileSecurity.DpApi:
                    byte[] bytes = ProtectedData.Unprotect(File.ReadAllBytes(fileName), null, DataProtectionScope.LocalMachine);
                    return (T)serializer.Deserialize(new MemoryStream(bytes));
                default:
                    using (var stream = File.OpenRead(fileName))
                        return (T)serializer.Deserialize(stream);
            }
        }
    }
}
