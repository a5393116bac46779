/*
 * Reads the SMTP configuration from SBA_MailSetting instances and calls the class's two static
 * methods, one storing a configuration and one sending a test mail with settings passed in as
 * arguments. Every query and call goes through StaticScope, falling back to root\Intel_SBA on this
 * machine while it is null. Both method wrappers return the WMI ReturnValue as the status and hand
 * over each argument under its WMI parameter name, so a parameter renamed in the WMI class
 * surfaces only at run time, not at compile time.
 */
using System;
using System.Management;

namespace Intel.SBA.ServiceManager.Common.WMI
{
	/// <summary>
	/// One instance of the service's WMI class SBA_MailSetting: the SMTP server the service mails
	/// through. The SMTP password is written, never read back.
	/// </summary>
	public class MailSetting
	{
		private const string ClassName = "SBA_MailSetting";
		private readonly ManagementBaseObject _instance;

		private MailSetting(ManagementBaseObject instance)
		{
			_instance = instance;
		}

		public static ManagementScope StaticScope { get; set; }

		public string ComputerName { get { return (string)_instance["ComputerName"]; } }

		public string Host { get { return (string)_instance["Host"]; } }

		/// <summary>
		/// Port and ServerAuthentication read as 0 when the instance holds no value, since
		/// Convert.ToInt32 of null is 0.
		/// </summary>
		public int Port { get { return Convert.ToInt32(_instance["Port"]); } }

		public string Login { get { return (string)_instance["Login"]; } }

		public bool EnableSsl { get { return Convert.ToBoolean(_instance["EnableSsl"]); } }

		public int ServerAuthentication { get { return Convert.ToInt32(_instance["ServerAuthentication"]); } }

		public static MailSettingCollection GetInstances()
		{
			return new MailSettingCollection(WmiUtils.GetInstances(StaticScope, ClassName, null));
		}

		/// <summary>
		/// The order of the tuples does not matter to WMI: each value is matched to the
		/// in-parameter of the same name.
		/// </summary>
		public static uint SetSmtpConfiguration(string computerName, bool enableSsl, string host, string login, string password, int port, int serverAuthentication, char[] servicePassword)
		{
			return WmiUtils.ReturnValue(WmiUtils.InvokeMethod(StaticScope, ClassName, "SetSmtpConfiguration",
				("computerName", computerName), ("enableSsl", enableSsl), ("host", host), ("login", login), ("password", password),
				("port", port), ("serverAuthentication", serverAuthentication), ("servicePassword", servicePassword)));
		}

		public static uint SendTestMail(string body, string emailPassword, bool enableSsl, string host, string login, int port, int serverAuthentication, string subject)
		{
			return WmiUtils.ReturnValue(WmiUtils.InvokeMethod(StaticScope, ClassName, "SendTestMail",
				("body", body), ("emailPassword", emailPassword), ("enableSsl", enableSsl), ("host", host), ("login", login),
				("port", port), ("serverAuthentication", serverAuthentication), ("subject", subject)));
		}

		public class MailSettingCollection : WmiCollection<MailSetting>
		{
			internal MailSettingCollection(ManagementObjectCollection instances)
				: base(instances, instance => new MailSetting(instance))
			{
			}
		}
	}
}
