/*
 * Loads the list of SMTP provider settings from an XML file under the application data folder. The
 * path is built once, when the type is initialized, and Load reads that file through the XmlFile
 * base class.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Intel.SBA.Common;
using Intel.SBA.Common.Configuration;
using Intel.SBA.Utils;


namespace Intel.SBA.ServiceManager.Common
{
    [XmlRoot("MailProvidersData")]
    public class MailProvidersData : XmlFile<MailProvidersData>
    {
        private List<SmtpData> _providers;

        [XmlElement("SmtpSettings")]
        public List<SmtpData> Providers
        {
            get { return _providers; }
        }

        /// <summary>
        /// The new keyword hides the base class's FileName. The file name comes from the message
        /// table rather than a literal.
        /// </summary>
        protected static new string FileName = GlobalApplicationInfo.ApplicationDataPath +
            LocalizedMessages.GetMessage(NonLocalizedMessagesId.MailProvidersData);

        public static MailProvidersData Load()
        {
            return XmlFile<MailProvidersData>.Load(FileName);
        }

        public MailProvidersData()
        {
            _providers = new List<SmtpData>();
        }
    }
}
