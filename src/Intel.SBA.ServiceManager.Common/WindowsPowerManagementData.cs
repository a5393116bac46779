/*
 * Stores the chosen power scheme's GUID and its two sleep values, serialized under the
 * urn:sba:ServiceManager namespace.
 */
using System.ComponentModel.Composition;
using System.Xml.Serialization;


namespace Intel.SBA.ServiceManager.Common
{    
    [XmlRoot(Namespace="urn:sba:ServiceManager")]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class WindowsPowerManagementData
    {
     
        [XmlElement("PowerSchemeSettings")]
        public PowerSchemeSettings PowerSchemeSettings { get; set; }

        public WindowsPowerManagementData()
        {
            // While this is null, XmlSerializer writes no PowerSchemeSettings element.
            PowerSchemeSettings = null;
        }
      
    }

    public class PowerSchemeSettings
    {
        public System.Guid SchemeGuid { get; set; }
        public ulong SleepAfterOnAC { get; set; }
        public ulong SleepAfterOnDC { get; set; }
    }
}
