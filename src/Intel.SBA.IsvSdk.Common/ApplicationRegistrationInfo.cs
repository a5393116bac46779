using System;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security;

namespace Intel.SBA.IsvSdk.Common
{    
    /// <summary>
    /// This class is used for proper registration of the application
    /// </summary>
    public class ApplicationRegistrationInfo : IXmlSerializable
    {
        // password
        public SecureString IsvToken { get; set; }

        //app guid for current process, used for proper security token generation
        public string Guid { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Consumes the wrapper element; ReadXml must leave the reader after the end element,
            // so the start and end reads must stay paired.
            reader.ReadStartElement();

            // Key holds Base64 of the ASCII bytes of the token, so characters outside ASCII do not
            // survive a round trip.
            IsvToken = IsvCommomnUtils.StringToSecureString(Encoding.ASCII.GetString(Convert.FromBase64String(reader.ReadElementString("Key"))));
            Guid = reader.ReadElementString("Guid");

            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // A null token is written as an empty Key, which reads back as an empty SecureString
            // rather than null.
            string key = IsvToken == null? "" : Convert.ToBase64String(Encoding.ASCII.GetBytes(IsvCommomnUtils.SecureStringToString(IsvToken)));
            writer.WriteElementString("Key", key);

            writer.WriteElementString("Guid", Guid);
        }
    }
}
