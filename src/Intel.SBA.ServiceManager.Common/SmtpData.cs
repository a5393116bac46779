/*
 * Holds SMTP host, port, login, password, SSL flag and authentication mode for XmlSerializer,
 * which maps each property to an element of the given name. Password is kept as a plain string.
 */
using System.Xml.Serialization;

namespace Intel.SBA.ServiceManager.Common
{
    public class SmtpData
    {
        [XmlElement("Hostname")]
        public string Hostname { get; set; }

        [XmlElement("Port")]
        public int Port { get; set; }

        [XmlElement("Login")]
        public string Login { get; set; }

        [XmlElement("Password")]
        public string Password { get; set; }

        [XmlElement("EnableSsl")]
        public bool EnableSsl { get; set; }

        [XmlElement("ServerAuthentication")]
        public MailServerAuthentication ServerAuthentication { get; set; }
    }
}
