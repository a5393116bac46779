/*
 * Wraps each SBA_IsvSoftwareMonitorTasks instance in a read-only object that reads its values on
 * each access. There is no StaticScope here: GetInstances always searches root\Intel_SBA on the
 * local machine and returns every instance of the class, each wrapped only as the collection is
 * enumerated.
 */
using System;
using System.Management;

namespace Intel.SBA.ServiceManager.Common.WMI
{
	/// <summary>
	/// One instance of the service's WMI class SBA_IsvSoftwareMonitorTasks: a program or service an
	/// ISV application registered for monitoring.
	/// </summary>
	public class IsvSoftwareMonitorTasks
	{
		private const string ClassName = "SBA_IsvSoftwareMonitorTasks";
		private readonly ManagementBaseObject _instance;

		private IsvSoftwareMonitorTasks(ManagementBaseObject instance)
		{
			_instance = instance;
		}

		public string ExecutableName { get { return (string)_instance["ExecutableName"]; } }

		/// <summary>
		/// Type is handed on as the raw integer the instance holds, and a missing value reads as 0.
		/// </summary>
		public int Type { get { return Convert.ToInt32(_instance["Type"]); } }

		public string ApplicationName { get { return (string)_instance["ApplicationName"]; } }

		public string Guid { get { return (string)_instance["Guid"]; } }

		public static IsvSoftwareMonitorTasksCollection GetInstances()
		{
			return new IsvSoftwareMonitorTasksCollection(WmiUtils.GetInstances(null, ClassName, null));
		}

		public class IsvSoftwareMonitorTasksCollection : WmiCollection<IsvSoftwareMonitorTasks>
		{
			internal IsvSoftwareMonitorTasksCollection(ManagementObjectCollection instances)
				: base(instances, instance => new IsvSoftwareMonitorTasks(instance))
			{
			}
		}
	}
}
