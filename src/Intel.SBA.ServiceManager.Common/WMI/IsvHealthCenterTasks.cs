/*
 * Wraps each SBA_IsvHealthCenterTasks instance in a read-only object whose string properties read
 * the instance's values on each access, giving null where a value is missing. GetInstances passes
 * no scope, so it always searches root\Intel_SBA on this machine, and the collection wraps each
 * instance only as it is enumerated.
 */
using System.Management;

namespace Intel.SBA.ServiceManager.Common.WMI
{
	/// <summary>
	/// One instance of the service's WMI class SBA_IsvHealthCenterTasks: a maintenance task an ISV
	/// application registered.
	/// </summary>
	public class IsvHealthCenterTasks
	{
		private const string ClassName = "SBA_IsvHealthCenterTasks";
		private readonly ManagementBaseObject _instance;

		private IsvHealthCenterTasks(ManagementBaseObject instance)
		{
			_instance = instance;
		}

		public string Name { get { return (string)_instance["Name"]; } }

		public string ExecutionCommand { get { return (string)_instance["ExecutionCommand"]; } }

		public string ExecutionCommandArguments { get { return (string)_instance["ExecutionCommandArguments"]; } }

		public string Guid { get { return (string)_instance["Guid"]; } }

		public static IsvHealthCenterTasksCollection GetInstances()
		{
			// A null scope and a null condition select every instance of the class in the local
			// namespace.
			return new IsvHealthCenterTasksCollection(WmiUtils.GetInstances(null, ClassName, null));
		}

		public class IsvHealthCenterTasksCollection : WmiCollection<IsvHealthCenterTasks>
		{
			internal IsvHealthCenterTasksCollection(ManagementObjectCollection instances)
				: base(instances, instance => new IsvHealthCenterTasks(instance))
			{
			}
		}
	}
}
