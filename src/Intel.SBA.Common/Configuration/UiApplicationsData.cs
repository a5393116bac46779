/*
 * Represents one application list file: Application elements under a UiApplicationsData root fill
 * Applications, whose list the constructor creates because the property has no setter.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Intel.SBA.Common.Contracts;
using Intel.SBA.Utils;

namespace Intel.SBA.Common.Configuration
{
    [XmlRoot("UiApplicationsData")]
    public class UiApplicationsData : XmlFile<UiApplicationsData>
    {
        private List<ApplicationModelBase> _applications;

        /// <summary>
        /// Gets a collection of applications.
        /// </summary>
        [XmlElement("Application")]
        public List<ApplicationModelBase> Applications
        {
            get
            {
                return _applications;
            }
        }

        public UiApplicationsData() { _applications = new List<ApplicationModelBase>(); }
    }
}
