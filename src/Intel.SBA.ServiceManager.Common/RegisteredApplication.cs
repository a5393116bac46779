/*
 * Plain holder for an application's source id, name and integer severity level.
 */
namespace Intel.SBA.ServiceManager.Common
{
	public class RegisteredApplication
	{
		public int SourceId { get; set; }

		public string SourceName { get; set; }

		public int SourceSeverityLevel { get; set; }
	}
}
