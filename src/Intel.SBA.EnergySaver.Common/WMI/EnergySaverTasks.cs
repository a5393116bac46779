using System;
using System.Management;
using Intel.SBA.ServiceManager.Common.WMI;

namespace Intel.SBA.EnergySaver.Common.WMI
{
    /// <summary>
    /// One instance of the service's WMI class SBA_EnergySaverTasks: the sleep and wake times of one
    /// day of the week, in minutes after midnight (negative for none).
    /// </summary>
    public class EnergySaverTasks
    {
        private const string ClassName = "SBA_EnergySaverTasks";
        private readonly ManagementBaseObject _instance;

        private EnergySaverTasks(ManagementBaseObject instance)
        {
            _instance = instance;
        }

        public int DayOfWeek { get { return Convert.ToInt32(_instance["DayOfWeek"]); } }

        public bool IsSelected { get { return Convert.ToBoolean(_instance["IsSelected"]); } }

        public double SleepTimeOfDayInMinutes { get { return Convert.ToDouble(_instance["SleepTimeOfDayInMinutes"]); } }

        public double WakeTimeOfDayInMinutes { get { return Convert.ToDouble(_instance["WakeTimeOfDayInMinutes"]); } }

        public static EnergySaverTasksCollection GetInstances()
        {
            return new EnergySaverTasksCollection(WmiUtils.GetInstances(null, ClassName, null));
        }

        public class EnergySaverTasksCollection : WmiCollection<EnergySaverTasks>
        {
            internal EnergySaverTasksCollection(ManagementObjectCollection instances)
                : base(instances, instance => new EnergySaverTasks(instance))
            {
            }
        }
    }
}
