/*
 * Wraps one SBA_HealthCenterTasks WMI object. Each property reads its value when called: numbers
 * and flags go through Convert, so a missing value reads 0 or false; strings are cast, so a
 * missing value reads null; times go through WmiUtils.ToDateTime. GetInstances queries within
 * StaticScope, and each returned object becomes a HealthCenterTasks.
 */
using System;
using System.Management;
using Intel.SBA.ServiceManager.Common.WMI;

namespace Intel.SBA.PCHealthCenter.Common.WMI
{
    /// <summary>
    /// One instance of the service's WMI class SBA_HealthCenterTasks: a maintenance task with its
    /// schedule and state. A time it has no value for reads as DateTime.MinValue.
    /// </summary>
    public class HealthCenterTasks
    {
        private const string ClassName = "SBA_HealthCenterTasks";
        private readonly ManagementBaseObject _instance;

        private HealthCenterTasks(ManagementBaseObject instance)
        {
            _instance = instance;
        }

        /// <summary>
        /// This scope is separate from HealthCenter.StaticScope, so each class's scope has to be
        /// set on its own.
        /// </summary>
        public static ManagementScope StaticScope { get; set; }

        /// <summary>
        /// The raw value is cast to string before conversion. A property that holds something other
        /// than a string throws InvalidCastException here.
        /// </summary>
        public DateTime LastTimeTaskRun { get { return WmiUtils.ToDateTime((string)_instance["LastTimeTaskRun"]); } }

        public DateTime NextTimeScheduled { get { return WmiUtils.ToDateTime((string)_instance["NextTimeScheduled"]); } }

        public string Name { get { return (string)_instance["Name"]; } }

        /// <summary>
        /// State, TaskFrequency and TaskType are raw integers from the service, and this class
        /// gives them no names.
        /// </summary>
        public int State { get { return Convert.ToInt32(_instance["State"]); } }

        /// <summary>
        /// HealthCenter.ScheduleTask takes a frequency of 0 to turn a task off, so 0 read here fits
        /// that value.
        /// </summary>
        public int TaskFrequency { get { return Convert.ToInt32(_instance["TaskFrequency"]); } }

        public int TaskType { get { return Convert.ToInt32(_instance["TaskType"]); } }

        public bool IsSelected { get { return Convert.ToBoolean(_instance["IsSelected"]); } }

        public string ExecutionCommand { get { return (string)_instance["ExecutionCommand"]; } }

        public string ExecutionCommandArguments { get { return (string)_instance["ExecutionCommandArguments"]; } }

        /// <summary>
        /// Uses the same integer form that HealthCenter.ScheduleTask takes as dayOfWeek.
        /// </summary>
        public int DayOfWeek { get { return Convert.ToInt32(_instance["DayOfWeek"]); } }

        /// <summary>
        /// The hour of the day the task runs at.
        /// </summary>
        public int TimeOfDay { get { return Convert.ToInt32(_instance["TimeOfDay"]); } }

        public bool Ignore { get { return Convert.ToBoolean(_instance["Ignore"]); } }

        public static HealthCenterTasksCollection GetInstances()
        {
            // An unset StaticScope is passed on to WmiUtils as null.
            return new HealthCenterTasksCollection(WmiUtils.GetInstances(StaticScope, ClassName, null));
        }

        public class HealthCenterTasksCollection : WmiCollection<HealthCenterTasks>
        {
            /// <summary>
            /// Only this nested type can call the private constructor, so HealthCenterTasks objects
            /// are created only from query results.
            /// </summary>
            internal HealthCenterTasksCollection(ManagementObjectCollection instances)
                : base(instances, instance => new HealthCenterTasks(instance))
            {
            }
        }
    }
}
