using Intel.SBA.Common;
using Intel.SBA.IsvSdk.Common;
using Intel.SBA.ServiceManager.Common.WMI;
using Intel.SBA.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Security;

namespace Intel.SBA.ServiceManager.Common
{
	/// <summary>
	/// Facade over the WMI classes in root\Intel_SBA. Every call goes through SbaServiceController
	/// so a stopped service can be restarted and the call retried.
	/// </summary>
	public class ServiceManager
	{
		public static readonly Guid ApplicationId = new Guid("D4048369-6AF3-4D1F-B408-27DA2EFC8EFE");

		/// <summary>
		/// Shared by all instances and pushed into each WMI wrapper's StaticScope. Only the first
		/// constructor call sets it.
		/// </summary>
		private static ManagementScope _scope;

		public ServiceManager()
		{
			// The null check makes later constructions skip rebinding. Two threads constructing at
			// once can both enter this block.
			if (_scope == null)
			{
				_scope = new ManagementScope(@"root\Intel_SBA");
				WMI.ServiceManager.StaticScope = _scope;
				WMI.ApplicationState.StaticScope = _scope;
				WMI.Messages.StaticScope = _scope;
				WMI.MessagesFilterSettings.StaticScope = _scope;
				WMI.MailSetting.StaticScope = _scope;
				WMI.AppMailSettings.StaticScope = _scope;
			}
		}

		/// <summary>
		/// Get messages list;
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public static IEnumerable<SbaMessage> GetMessageList()
		{
			// The restarter wraps the query, so a failure can surface as
			// CommunicationLayerException instead of a raw WMI error.
			Messages.MessagesCollection instances = SbaServiceController.ServiceGetInstancesRestarter(Messages.GetInstances);
			// The result is lazy, so each enumeration re-reads the fetched instances. A malformed
			// ApplicationId throws from new Guid during enumeration, not here.
			return instances.Cast<Messages>().Select(msg => 
				new SbaMessage
				{
					ApplicationId = new Guid(msg.ApplicationId),
					ApplicationName = msg.ApplicationName,
					EventId = msg.EventId,
					EventSeverityLevel = (SeverityLevel) msg.EventSeverityLevel,
					EventSubId = msg.EventSubId,
					EventTitle = msg.EventTitle,
					Ignore = msg.Ignore,
					Message = msg.Message,
					Timestamp = msg.Timestamp,
					ApplicationSeverityLevel = (SeverityLevel) msg.ApplicationSeverityLevel,
					NeedRepair = msg.NeedRepair,
					RepairAction = msg.RepairAction
				});
		}

		public int UnregisterIsvApplication(string appGuidPass)
		{
			// This status is returned unchanged if the delegate never assigns it. Callers then see
			// this failure code instead of a success value.
			int status = (int)IsvStatus.Failed;
			SbaServiceController.ServiceRestarter(() =>
				{
					status = WMI.ServiceManager.UnregisterIsvApplication(appGuidPass);
				});
			return status;
		}

		public IsvStatus RegisterIsvApplication(SecureString servicePassword, string appRegistrationRequest, out string applicationRegistrationInfo)
		{
			string isvRegistrationInfo = null;
			// Failed is the same default as in UnregisterIsvApplication.
			var status = IsvStatus.Failed;
			SbaServiceController.ServiceRestarter(() =>
				{
					// The SecureString is turned into a plain char array for the WMI call, so the
					// password exists unprotected in managed memory for the length of the call.
					status = (IsvStatus)WMI.ServiceManager.RegisterIsvApplication(appRegistrationRequest, servicePassword.ToCharArray(), out isvRegistrationInfo);
				});
			// The out value is copied after the call because a lambda cannot assign an out
			// parameter directly. It stays null if the delegate never ran.
			applicationRegistrationInfo = isvRegistrationInfo;
			return status;
		}

		/// <summary>
		/// Ignore Message; SBA 2.0
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public void IgnoreMessage(SbaMessage message, bool ignore)
		{
			// The message is identified by every field except timestamp and repair data, so all of
			// them must match the stored message.
			SbaServiceController.ServiceRestarter(()=>
			{
				((Status)WMI.ServiceManager.IgnoreMessage(message.ApplicationId.ToString(), message.ApplicationName, (int) message.ApplicationSeverityLevel, message.EventId, (int) message.EventSeverityLevel, message.EventSubId, message.EventTitle, ignore, message.Message)).ThrowOnError();
			});
		}

		/// <summary>
		/// Indicates whether service is configured or not;
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public bool IsServiceConfigured()
		{
			// This overload of the restarter returns the lambda's value. ThrowOnError turns a
			// non-success status into an exception before result is read.
			return SbaServiceController.ServiceRestarter(() =>
			{
				bool result;
				((Status)WMI.ServiceManager.IsServiceConfigured(out result)).ThrowOnError();
				return result;
			});
		}

		/// <summary>
		/// Indicates whether machine is SBA enabled or not;
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public bool IsSbaMachine()
		{
			return SbaServiceController.ServiceRestarter(() =>
			{
				bool result;
				((Status)WMI.ServiceManager.IsSbaMachine(out result)).ThrowOnError();
				return result;
			});
		}

		/// <summary>
		/// Indicates wherher FW is configured or not;
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public bool IsFwConfigured()
		{
			return SbaServiceController.ServiceRestarter(() =>
			{
				bool result;
				((Status)WMI.ServiceManager.IsFwConfigured(out result)).ThrowOnError();
				return result;
			});
		}

		/// <summary>
		/// Indicates wherher password is OK or not;
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public bool IsServicePasswordOk(SecureString servicePassword)
		{
			return SbaServiceController.ServiceRestarter(() =>
			{
				bool result;
				((Status)WMI.ServiceManager.IsServicePasswordOK(servicePassword.ToCharArray(), out result)).ThrowOnError();
				return result;
			});
		}

		/// <summary>
		/// Change Password; SBA 2.0
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public void ChangeServicePassword(SecureString currentServicePassword, SecureString newServicePassword)
		{
			SbaServiceController.ServiceRestarter(()=>
			{
				((Status)WMI.ServiceManager.ChangeServicePassword(currentServicePassword.ToCharArray(), newServicePassword.ToCharArray())).ThrowOnError();
			});
		}

		/// <summary>
		/// Enroll service for configuring remediation info
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public void EnrollServiceFull(SecureString remediationAnswer, string remediationQuestion, SecureString servicePassword, bool forceFwConfiguration)
		{
			SbaServiceController.ServiceRestarter(() => 
			{
				((Status)WMI.ServiceManager.EnrollServiceFull(forceFwConfiguration, remediationAnswer.ToCharArray(), remediationQuestion, servicePassword.ToCharArray())).ThrowOnError();
			});
		}

		public void UnconfigureService(SecureString servicePassword)
		{
			SbaServiceController.ServiceRestarter(()=>
			{
				((Status)WMI.ServiceManager.UnconfigureService(servicePassword.ToCharArray())).ThrowOnError();
			});
		}

		/// <summary>
		/// A nested type with the same name as WMI.ApplicationState. Inside this class the short
		/// name means this one, so the WMI type must be fully qualified.
		/// </summary>
		public class ApplicationState
		{
			public Guid ApplicationId { get; set; }
			public SeverityLevel ApplicationSeverityLevel { get; set; }
		}

		/// <summary>
		/// Returns the list of registered application with their respective state;
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public IEnumerable<ApplicationState> ApplicationsState()
		{
			WMI.ApplicationState.ApplicationStateCollection instances = SbaServiceController.ServiceGetInstancesRestarter(WMI.ApplicationState.GetInstances);

			return instances.Cast<WMI.ApplicationState>().Select(app=> new ApplicationState()
			{
				ApplicationId = new Guid(app.ApplicationId),
				ApplicationSeverityLevel = (SeverityLevel)app.ApplicationSeverityLevel
			});
		}

		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public void GetRemediationQuestion(out string remediationQuestion)
		{
			// Starts empty so the out parameter is still assigned if the WMI call never runs.
			string closureRemediationQuestion = string.Empty;
			SbaServiceController.ServiceRestarter(() =>
			{
				((Status)WMI.ServiceManager.GetRemediationQuestion(out closureRemediationQuestion)).ThrowOnError();
			});
			remediationQuestion = closureRemediationQuestion;
		}

		/// <summary>
		/// Reset password using remediation info (no password needed)
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public void ResetServicePassword(SecureString newServicePassword, SecureString remediationAnswer)
		{
			SbaServiceController.ServiceRestarter(()=>
			{
				((Status)WMI.ServiceManager.ResetServicePassword(newServicePassword.ToCharArray(), remediationAnswer.ToCharArray())).ThrowOnError();
			});
		}

		/// <summary>
		/// Reset remediation info (password needed)
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public void ResetRemediationInfo(SecureString remediationAnswer, string remediationQuestion, SecureString servicePassword)
		{
			SbaServiceController.ServiceRestarter(()=>
			{
				((Status)WMI.ServiceManager.ResetRemediationInfo(remediationAnswer.ToCharArray(), remediationQuestion, servicePassword.ToCharArray())).ThrowOnError();
			});
		}

		/// <summary>
		/// Is update available or not? SBA2.0
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public bool IsUpdateAvailable()
		{
			return SbaServiceController.ServiceRestarter(() =>
			{
				bool result;
				((Status)WMI.ServiceManager.IsUpdateAvailable(out result)).ThrowOnError();
				return result;
			});
		}

		/// <summary>
		/// Forced update check (SBA 2.0)
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public bool CheckForAvailableUpdate()
		{
			return SbaServiceController.ServiceRestarter(() =>
			{
				bool result;
				((Status)WMI.ServiceManager.CheckForUpdate(out result)).ThrowOnError();
				return result;
			});
		}

		/// <summary>
		/// Zeroing lastUpdate date to allow making scheduled update check in future
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public void ZeroLastUpdateDate()
		{
			SbaServiceController.ServiceRestarter(()=>
			{
				((Status)WMI.ServiceManager.ZeroLastUpdateDate()).ThrowOnError();
			});
		}

		/// <summary>
		/// Switch service to specified language;
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="CultureNotFoundException">Target culture is incorrect or no appropriate resource</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public void SwitchServiceCulture(string languageTag)
		{
			SbaServiceController.ServiceRestarter(() =>
			{
				((Status)WMI.ServiceManager.SwitchServiceCulture(languageTag)).ThrowOnError();
			});
		}

		/// <summary>
		/// Is remediation answer ok
		/// </summary>
		/// <exception cref="CommunicationLayerException">Communication layer exception</exception>
		/// <exception cref="Exception">Internal WMI exception</exception>
		public bool IsRemediationAnswerOk(SecureString remediationAnswer)
		{
			return SbaServiceController.ServiceRestarter(() =>
			{
				bool result;
				((Status)WMI.ServiceManager.IsRemediationAnswerOk(remediationAnswer.ToCharArray(), out result)).ThrowOnError();
				return result;
			});
		}

		/// <summary>
		/// The service password is required here; the SMTP password travels inside smtpData.
		/// </summary>
		public void SetSmtpConfiguration(SecureString servicePassword, SmtpData smtpData, string computerName)
		{
			SbaServiceController.ServiceRestarter(()=>
			{
				((Status)WMI.MailSetting.SetSmtpConfiguration(computerName, smtpData.EnableSsl, smtpData.Hostname, smtpData.Login, smtpData.Password, smtpData.Port, (int)smtpData.ServerAuthentication, servicePassword.ToCharArray())).ThrowOnError();
			});
		}

		public SmtpData GetSmtpConfiguration(out string computerName)
		{
			string cmpName = string.Empty;
			// With several MailSetting instances, the last one wins. With none, the result is a
			// default SmtpData and an empty computer name.
			MailSetting.MailSettingCollection mailSettingsCollection = SbaServiceController.ServiceGetInstancesRestarter(MailSetting.GetInstances);
			var smptpData = new SmtpData();
			foreach (MailSetting mailSetting in mailSettingsCollection)
			{
				cmpName = mailSetting.ComputerName;
				smptpData.Hostname = mailSetting.Host;
				smptpData.Port = mailSetting.Port;
				smptpData.Login = mailSetting.Login;
				smptpData.EnableSsl = mailSetting.EnableSsl;
				// The SMTP password is never read back, so the returned SmtpData has no Password
				// set.
				smptpData.ServerAuthentication = (MailServerAuthentication)mailSetting.ServerAuthentication;
			}
			computerName = cmpName;
			return smptpData;
		}

		/// <summary>
		/// Returns the Login of the last MailSetting as the sender address, or an empty string if
		/// there are none.
		/// </summary>
		public string GetSenderMailAddress()
		{
			string senderMailAddress = string.Empty;
			MailSetting.MailSettingCollection mailSettingsCollection = SbaServiceController.ServiceGetInstancesRestarter(MailSetting.GetInstances);
			foreach (MailSetting mailSetting in mailSettingsCollection)
			{
				senderMailAddress = mailSetting.Login;
			}
			return senderMailAddress;
		}

		public void SetAppMailSettings(SecureString servicePassword, AppMailSettings appMailSettings)
		{
			SbaServiceController.ServiceRestarter(()=>
			{
				((Status)WMI.AppMailSettings.SetAppMailSettings(appMailSettings.ApplicationId.ToString(), appMailSettings.RecipientMails.ToArray(), appMailSettings.SendAlerts, (int)appMailSettings.SendMailFrequency, servicePassword.ToCharArray())).ThrowOnError();
			});
		}

		public AppMailSettings GetAppMailSettings(Guid applicationId)
		{
			// The Guid is formatted with the "D" layout inside the WQL WHERE clause, for example
			// ApplicationId='d4048369-...'.
			WMI.AppMailSettings.AppMailSettingsCollection appMailSettingsCollection = SbaServiceController.ServiceGetInstancesRestarter(() => WMI.AppMailSettings.GetInstances(string.Format("ApplicationId='{0}'", applicationId)));
			// Only the first matching instance is used. It returns null when the application has
			// no mail settings.
			foreach (WMI.AppMailSettings appMailSettings in appMailSettingsCollection)
			{
				var returnObject = new Common.AppMailSettings
				{
					ApplicationId = applicationId,
					SendAlerts = appMailSettings.SendAlert,
					SendMailFrequency = (SendMailFrequency) appMailSettings.SendMailFrequency,
				};
				returnObject.RecipientMails.AddRange(appMailSettings.RecipientMails.ToList());
				return returnObject;
			}
			return null;
		}

		public void SendTestMail(SmtpData smtpData, string subject, string body)
		{
			// Test mail uses the smtpData passed in, not the stored configuration, so settings can
			// be tried before they are saved.
			SbaServiceController.ServiceRestarter(()=>
			{
				((Status)WMI.MailSetting.SendTestMail(body, smtpData.Password, smtpData.EnableSsl, smtpData.Hostname, smtpData.Login, smtpData.Port, (int)smtpData.ServerAuthentication, subject)).ThrowOnError();
			});
		}

		public void Repair(SbaMessage sbaMessage)
		{
			// A repair is addressed by application, EventId and EventSubId only.
			SbaServiceController.ServiceRestarter(()=>
			{
				((Status)WMI.ServiceManager.Repair(sbaMessage.ApplicationId.ToString(), sbaMessage.EventId, sbaMessage.EventSubId)).ThrowOnError();
			});
		}
	}
}
