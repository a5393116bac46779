/*
 * Serializable holder for the energy saver's per-day task data and its configuration status. The
 * get-only TasksData list is created empty in the constructor, so callers and the XML serializer
 * add to that list instead of replacing it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel.Composition;
namespace Intel.SBA.EnergySaver.Common
{
    /// <summary>
    /// Contains the energy saver data to display in the user interface
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [XmlRoot(Namespace = "urn:sba:energySaver")]
    public class EnergySaverData
    {
        private List<EnergySaverDataItem> _tasksData;
        public List<EnergySaverDataItem> TasksData
        {
            get { return _tasksData; }
        }
        public ConfigurationStatus ConfigurationStatus { get; set; }
        public EnergySaverData()
        {
            _tasksData = new List<EnergySaverDataItem>();
        }
    }
}
