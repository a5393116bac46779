using System;
using System.Management;
using Intel.SBA.ServiceManager.Common.WMI;

namespace Intel.SBA.EnergySaver.Common.WMI
{
    /// <summary>
    /// One instance of the service's WMI class SBA_EnergySaver: whether the sleep and wake schedule
    /// is configured. ScheduleTask sets one day of it.
    /// </summary>
    public class EnergySaver
    {
        private const string ClassName = "SBA_EnergySaver";
        private readonly ManagementBaseObject _instance;

        private EnergySaver(ManagementBaseObject instance)
        {
            _instance = instance;
        }

        public static ManagementScope StaticScope { get; set; }

        public int ConfigurationStatus { get { return Convert.ToInt32(_instance["ConfigurationStatus"]); } }

        public static EnergySaverCollection GetInstances()
        {
            return new EnergySaverCollection(WmiUtils.GetInstances(StaticScope, ClassName, null));
        }

        /// <summary>
        /// Sleep and wake times are minutes after midnight, -1 for none; the tasks of one save share
        /// a submissionID.
        /// </summary>
        public static uint ScheduleTask(int dayOfWeek, bool isSelected, double sleepTime, string submissionID, double wakeTime)
        {
            return WmiUtils.ReturnValue(WmiUtils.InvokeMethod(StaticScope, ClassName, "ScheduleTask",
                ("dayOfWeek", dayOfWeek), ("isSelected", isSelected), ("sleepTime", sleepTime), ("submissionID", submissionID), ("wakeTime", wakeTime)));
        }

        public class EnergySaverCollection : WmiCollection<EnergySaver>
        {
            internal EnergySaverCollection(ManagementObjectCollection instances)
                : base(instances, instance => new EnergySaver(instance))
            {
            }
        }
    }
}
