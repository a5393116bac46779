/*
 * Root XML type holding a list of software data entries. The list is created in the constructor
 * and exposed without a setter, so entries are added to that list rather than replacing it.
 */
using System.Collections.Generic;
using Intel.SBA.SoftwareMonitor.Common;
using Intel.SBA.Common;
using System.Xml.Serialization;
using Intel.SBA.Common.Configuration;
using Intel.SBA.Utils;

namespace Intel.SBA.SoftwareMonitor.UI.ViewModel
{
    [XmlRoot("SoftwareMonitorData")]
    public class SoftwareMonitorXmlData : XmlFile<SoftwareMonitorXmlData>
    {
        private List<SoftwareData> _softwareData;

        [XmlElement("SoftwareData")]
        public List<SoftwareData> SoftwareData
        {
            get
            {
                return _softwareData;
            }
        }

        public SoftwareMonitorXmlData()
        {
            _softwareData = new List<SoftwareData>();
        }
    }
}
