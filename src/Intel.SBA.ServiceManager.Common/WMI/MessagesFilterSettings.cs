using System.Management;

namespace Intel.SBA.ServiceManager.Common.WMI
{
	/// <summary>
	/// The service's WMI class SBA_MessagesFilterSettings. Its callers only bind its scope.
	/// </summary>
	public class MessagesFilterSettings
	{
		public static ManagementScope StaticScope { get; set; }
	}
}
