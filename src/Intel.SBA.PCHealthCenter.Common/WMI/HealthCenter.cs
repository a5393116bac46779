/*
 * Wraps the service's SBA_HealthCenter WMI class. Instance properties read from the held
 * ManagementBaseObject when they are called. The static methods invoke WMI methods through
 * WmiUtils within StaticScope and return the method's return value as a uint. GetInstances wraps
 * each object the query returns in a HealthCenter through the nested collection.
 */
using System;
using System.Management;
using Intel.SBA.ServiceManager.Common.WMI;

namespace Intel.SBA.PCHealthCenter.Common.WMI
{
    /// <summary>
    /// One instance of the service's WMI class SBA_HealthCenter: the configuration status of the
    /// health center. ScheduleTask and IsTaskEnabled act on one of its tasks.
    /// </summary>
    public class HealthCenter
    {
        private const string ClassName = "SBA_HealthCenter";
        private readonly ManagementBaseObject _instance;

        private HealthCenter(ManagementBaseObject instance)
        {
            _instance = instance;
        }

        /// <summary>
        /// GetInstances, ScheduleTask and IsTaskEnabled all share this scope. Callers set it before
        /// making any of those calls.
        /// </summary>
        public static ManagementScope StaticScope { get; set; }

        /// <summary>
        /// Convert.ToInt32 turns a null property value into 0.
        /// </summary>
        public int ConfigurationStatus { get { return Convert.ToInt32(_instance["ConfigurationStatus"]); } }

        public static HealthCenterCollection GetInstances()
        {
            return new HealthCenterCollection(WmiUtils.GetInstances(StaticScope, ClassName, null));
        }

        /// <summary>
        /// timeOfDay is the hour; taskFrequency 0 turns the task off.
        /// </summary>
        public static uint ScheduleTask(int dayOfWeek, string executionCommand, string executionCommandArguments, string guid, string name, char[] servicePassword, int taskFrequency, int taskType, int timeOfDay)
        {
            // The quoted strings are the WMI method's parameter names. Renaming a C# parameter is
            // harmless, but changing one of these strings changes which WMI parameter gets the
            // value. The password is passed as a char array.
            return WmiUtils.ReturnValue(WmiUtils.InvokeMethod(StaticScope, ClassName, "ScheduleTask",
                ("dayOfWeek", dayOfWeek), ("executionCommand", executionCommand), ("executionCommandArguments", executionCommandArguments),
                ("guid", guid), ("name", name), ("servicePassword", servicePassword), ("taskFrequency", taskFrequency),
                ("taskType", taskType), ("timeOfDay", timeOfDay)));
        }

        public static uint IsTaskEnabled(string name, int taskType, out bool retVal)
        {
            // The answer arrives in the output parameter retVal, separately from the method's
            // status. A caller should check the returned code before trusting retVal, and
            // Convert.ToBoolean turns a missing value into false.
            var outParams = WmiUtils.InvokeMethod(StaticScope, ClassName, "IsTaskEnabled", ("name", name), ("taskType", taskType));
            retVal = Convert.ToBoolean(outParams["retVal"]);
            return WmiUtils.ReturnValue(outParams);
        }

        public class HealthCenterCollection : WmiCollection<HealthCenter>
        {
            /// <summary>
            /// The nested type can reach the private constructor, so only this collection creates
            /// HealthCenter objects from WMI results.
            /// </summary>
            internal HealthCenterCollection(ManagementObjectCollection instances)
                : base(instances, instance => new HealthCenter(instance))
            {
            }
        }
    }
}
