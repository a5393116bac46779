using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Xml.Serialization;
using Intel.SBA.ServiceManager.Common;

namespace Intel.SBA.PCHealthCenter.Common
{
    /// <summary>
    /// A class represent the health center tasks data (configuration, last occurrences etc)
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class HealthCenterData
    {
        /// <summary>
        /// Tasks list configuration 
        /// </summary>
        public List<TaskData> TasksData { get { return this._tasksData; } }
        List<TaskData> _tasksData;

        /// <summary>
        /// The current configuration status
        /// </summary>
        public TaskStatus ConfigurationStatus { get; set; }

        /// <summary>
        /// metaData, some fields, currently used for computer menu level control
        /// </summary>
        [XmlElement("SeverityStateBookkeeper")]
        public List<DataItem> SeverityStateBookkeeper { get { return _severityStateBookkeeper; } }
        List<DataItem> _severityStateBookkeeper;


        public HealthCenterData()
        {
            this._tasksData = new List<TaskData>();
            this._severityStateBookkeeper = new List<DataItem>();
        }
    }
}
