/*
 * Wraps each SBA_ApplicationState instance in a read-only object whose properties read the
 * instance's values on every access. GetInstances searches StaticScope, or root\Intel_SBA on this
 * machine while it is null, and the collection wraps each found instance only as it is enumerated.
 */
using System;
using System.Management;

namespace Intel.SBA.ServiceManager.Common.WMI
{
	/// <summary>
	/// One instance of the service's WMI class SBA_ApplicationState: a registered application and
	/// its severity level.
	/// </summary>
	public class ApplicationState
	{
		private const string ClassName = "SBA_ApplicationState";
		private readonly ManagementBaseObject _instance;

		private ApplicationState(ManagementBaseObject instance)
		{
			_instance = instance;
		}

		public static ManagementScope StaticScope { get; set; }

		public string ApplicationId { get { return (string)_instance["ApplicationId"]; } }

		/// <summary>
		/// Convert.ToInt32 accepts whatever integral type WMI hands back, and a missing value reads
		/// as 0.
		/// </summary>
		public int ApplicationSeverityLevel { get { return Convert.ToInt32(_instance["ApplicationSeverityLevel"]); } }

		public static ApplicationStateCollection GetInstances()
		{
			return new ApplicationStateCollection(WmiUtils.GetInstances(StaticScope, ClassName, null));
		}

		public class ApplicationStateCollection : WmiCollection<ApplicationState>
		{
			internal ApplicationStateCollection(ManagementObjectCollection instances)
				: base(instances, instance => new ApplicationState(instance))
			{
			}
		}
	}
}
