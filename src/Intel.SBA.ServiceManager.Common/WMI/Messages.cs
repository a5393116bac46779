/*
 * Exposes each SBA_Messages instance as read-only properties that read its values on each access,
 * converting the integers, the flags and the DMTF timestamp. GetInstances returns every message in
 * StaticScope, or in root\Intel_SBA locally while that is null, and the collection wraps instances
 * as they are enumerated. ServiceManager.IgnoreMessage takes these same fields as arguments, so a
 * message read here can be handed back field by field.
 */
using System;
using System.Management;

namespace Intel.SBA.ServiceManager.Common.WMI
{
	/// <summary>
	/// One instance of the service's WMI class SBA_Messages: a message the service keeps.
	/// </summary>
	public class Messages
	{
		private const string ClassName = "SBA_Messages";
		private readonly ManagementBaseObject _instance;

		private Messages(ManagementBaseObject instance)
		{
			_instance = instance;
		}

		public static ManagementScope StaticScope { get; set; }

		public string ApplicationId { get { return (string)_instance["ApplicationId"]; } }

		public string ApplicationName { get { return (string)_instance["ApplicationName"]; } }

		public int ApplicationSeverityLevel { get { return Convert.ToInt32(_instance["ApplicationSeverityLevel"]); } }

		public int EventId { get { return Convert.ToInt32(_instance["EventId"]); } }

		public int EventSeverityLevel { get { return Convert.ToInt32(_instance["EventSeverityLevel"]); } }

		public string EventSubId { get { return (string)_instance["EventSubId"]; } }

		public string EventTitle { get { return (string)_instance["EventTitle"]; } }

		/// <summary>
		/// A missing Ignore or NeedRepair value reads as false, since Convert.ToBoolean of null is
		/// false.
		/// </summary>
		public bool Ignore { get { return Convert.ToBoolean(_instance["Ignore"]); } }

		public string Message { get { return (string)_instance["Message"]; } }

		/// <summary>
		/// The DMTF string is converted on each read, so an ill-formed value throws here and not
		/// while the collection is built.
		/// </summary>
		public DateTime Timestamp { get { return WmiUtils.ToDateTime((string)_instance["Timestamp"]); } }

		public bool NeedRepair { get { return Convert.ToBoolean(_instance["NeedRepair"]); } }

		public string RepairAction { get { return (string)_instance["RepairAction"]; } }

		public static MessagesCollection GetInstances()
		{
			return new MessagesCollection(WmiUtils.GetInstances(StaticScope, ClassName, null));
		}

		public class MessagesCollection : WmiCollection<Messages>
		{
			internal MessagesCollection(ManagementObjectCollection instances)
				: base(instances, instance => new Messages(instance))
			{
			}
		}
	}
}
