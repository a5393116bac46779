/*
 * Holds one application's alert mail preferences as an XML-serializable record. Recipients sit in
 * a getter-only list created in the constructor, so the list is never null and is filled in place
 * rather than replaced.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Xml.Serialization;
using Intel.SBA.Utils;

namespace Intel.SBA.ServiceManager.Common
{
    public class AppMailSettings
    {
        private List<string> _recipientMails;

        [XmlElement("ApplicationId")]
        public Guid ApplicationId { get; set; }

        [XmlElement("SendAlerts")]
        public bool SendAlerts { get; set; }

        /// <summary>
        /// As a list with XmlElement, each address is written as its own repeated RecipientMails
        /// element, with no wrapping element.
        /// </summary>
        [XmlElement("RecipientMails")]
        public List<string> RecipientMails
        {
            get { return _recipientMails; }
        }

        [XmlElement("SendMailFrequency")]
        public SendMailFrequency SendMailFrequency { get; set; }

        public AppMailSettings()
        {
            _recipientMails = new List<string>();
        }
    }
}
