/*
 * Lists the alert mail settings of every application on one computer. With Shared creation, MEF
 * hands out one instance per container, so all importers see the same lists.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Xml.Serialization;


namespace Intel.SBA.ServiceManager.Common
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MailConfigData
    {
        /// <summary>
        /// Created in the constructor and exposed without a setter, so it is never null.
        /// </summary>
        private List<AppMailSettings> _appMailSettings;

        [XmlElement("AppMailSettings")]
        public List<AppMailSettings> AppMailSettings
        {
            get { return _appMailSettings; }
        }

        [XmlElement("ComputerName")]
        public string ComputerName { get; set; }

        public MailConfigData()
        {
            _appMailSettings = new List<AppMailSettings>();
        }
    }
}
