/*
 * XML list of per-software priority and default-to-monitor entries, read from an unsigned file in
 * the application data folder. Load caches the result for the process; if reading throws, an empty
 * instance is cached instead and the file is not tried again. The list getter sorts in place on
 * every access, so callers always see entries in their default sort order.
 */
using System;
using System.Collections.Generic;
using Intel.SBA.Common;
using Intel.SBA.Common.Configuration;
using System.Xml.Serialization;
using Intel.SBA.Utils;

namespace Intel.SBA.SoftwareMonitor.UI.ViewModel
{
    [XmlRoot("SoftwareMonitorOrderAndDefaultData")]
    public class SoftwareMonitorOrderAndDefaultData : XmlFile<SoftwareMonitorOrderAndDefaultData>
    {
        protected static string OrderAndDefaultToMonitorFileName = GlobalApplicationInfo.ApplicationDataPath + LocalizedMessages.GetMessage(NonLocalizedMessagesId.SoftwareMonitorOrderAndDefaultToMonitorData);
        private static SoftwareMonitorOrderAndDefaultData _softwareMonitorOrderAndDefaultData = null;
        private List<SoftwarePriorityAndDefaultToMonitor> _softwarePriorityAndDefaultToMonitor;

        public SoftwareMonitorOrderAndDefaultData()
        {
            // Starts empty, so an instance built here never exposes a null list.
            _softwarePriorityAndDefaultToMonitor = new List<SoftwarePriorityAndDefaultToMonitor>();  
        }

        public static SoftwareMonitorOrderAndDefaultData Load()
        {
            if (_softwareMonitorOrderAndDefaultData == null)
            {
                try
                {
                    _softwareMonitorOrderAndDefaultData = Load(OrderAndDefaultToMonitorFileName, XmlFileSecurity.None);
                }
                catch
                {
                    _softwareMonitorOrderAndDefaultData = new SoftwareMonitorOrderAndDefaultData();
                }
            }

             return _softwareMonitorOrderAndDefaultData;
        }

        [XmlElement("SoftwarePriorityAndDefaultToMonitor")]
        public List<SoftwarePriorityAndDefaultToMonitor> SoftwarePriorityAndDefaultToMonitor
        {
            get
            {
                // Sorting here reorders the stored list itself, not a copy.
                _softwarePriorityAndDefaultToMonitor.Sort();
                return _softwarePriorityAndDefaultToMonitor;
            }
        }
    }
}
