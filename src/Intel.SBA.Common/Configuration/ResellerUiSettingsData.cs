/*
 * Reads the reseller logo paths from a plain XML file in the application data folder and turns
 * each path into an image when it is requested. Exists lets a caller check for the file before
 * calling Load.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using Intel.SBA.Utils;

namespace Intel.SBA.Common.Configuration
{
    /// <summary>
    /// The reseller's logos; when its file exists and names one, it takes priority over the UI
    /// settings.
    /// </summary>
    [XmlRoot("ResellerUiSettingsData")]
    public class ResellerUiSettingsData : XmlFile<ResellerUiSettingsData>
    {
        protected static string FileName =
            GlobalApplicationInfo.ApplicationDataPath + LocalizedMessages.GetMessage(NonLocalizedMessagesId.ResellerUiSettingsDataXmlFile);

        public static bool Exists()
        {
            return File.Exists(FileName);
        }

        public static ResellerUiSettingsData Load()
        {
            // Security None means that Load on a missing file writes a new empty file. Calling
            // Exists first avoids creating one.
            return Load(FileName, XmlFileSecurity.None);
        }

        [XmlElement("OemLogoFullPath")]
        public string OemLogoFullPath { get; set; }

        [XmlElement("ResellerLogoFullPath")]
        public string ResellerLogoFullPath { get; set; }

        [XmlIgnore]
        public bool IsEmpty
        {
            // Both paths must be blank for IsEmpty to be true, so a single logo path makes the
            // file count.
            get { return StringUtils.IsTrimmedStringNullOrEmpty(OemLogoFullPath) && StringUtils.IsTrimmedStringNullOrEmpty(ResellerLogoFullPath); }
        }

        [XmlIgnore]
        public BitmapImage OemLogo
        {
            get { return Image(OemLogoFullPath); }
        }

        [XmlIgnore]
        public BitmapImage ResellerLogo
        {
            get { return Image(ResellerLogoFullPath); }
        }

        private static BitmapImage Image(string path)
        {
            // A blank path gives null rather than a Uri error. RelativeOrAbsolute accepts a path
            // such as "logo.png", and each read builds a new BitmapImage.
            return StringUtils.IsTrimmedStringNullOrEmpty(path) ? null : new BitmapImage(new Uri(path, UriKind.RelativeOrAbsolute));
        }
    }
}
