using System;
using System.Management;

namespace Intel.SBA.ServiceManager.Common.WMI
{
	/// <summary>
	/// One instance of the service's WMI class SBA_AppMailSettings: whether, how often and to whom
	/// the alerts of one application are mailed.
	/// </summary>
	public class AppMailSettings
	{
		private const string ClassName = "SBA_AppMailSettings";
		private readonly ManagementBaseObject _instance;

		private AppMailSettings(ManagementBaseObject instance)
		{
			_instance = instance;
		}

		public static ManagementScope StaticScope { get; set; }

		public bool SendAlert { get { return Convert.ToBoolean(_instance["SendAlert"]); } }

		public int SendMailFrequency { get { return Convert.ToInt32(_instance["SendMailFrequency"]); } }

		public string[] RecipientMails { get { return (string[])_instance["RecipientMails"]; } }

		/// <summary>
		/// The instances meeting condition, a WQL WHERE clause such as ApplicationId='...'.
		/// </summary>
		public static AppMailSettingsCollection GetInstances(string condition)
		{
			return new AppMailSettingsCollection(WmiUtils.GetInstances(StaticScope, ClassName, condition));
		}

		public static uint SetAppMailSettings(string applicationId, string[] recipientMails, bool sendAlert, int sendMailFrequency, char[] servicePassword)
		{
			return WmiUtils.ReturnValue(WmiUtils.InvokeMethod(StaticScope, ClassName, "SetAppMailSettings",
				("applicationId", applicationId), ("recipientMails", recipientMails), ("sendAlert", sendAlert),
				("sendMailFrequency", sendMailFrequency), ("servicePassword", servicePassword)));
		}

		public class AppMailSettingsCollection : WmiCollection<AppMailSettings>
		{
			internal AppMailSettingsCollection(ManagementObjectCollection instances)
				: base(instances, instance => new AppMailSettings(instance))
			{
			}
		}
	}
}
