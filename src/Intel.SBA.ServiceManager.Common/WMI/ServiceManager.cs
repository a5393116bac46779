/*
 * Gives typed static wrappers for the methods of SBA_ServiceManager. Each wrapper builds its
 * in-parameters by name, invokes the method in StaticScope (root\Intel_SBA on this machine while
 * that is null) and returns the ReturnValue status. Methods that also yield data read it from the
 * same out-parameter object before the status is returned, and the yes/no queries share
 * InvokeForBool, which reads an out-parameter named result. Nothing is cached between calls, so
 * each call is a separate WMI round trip.
 */
using System;
using System.Management;

namespace Intel.SBA.ServiceManager.Common.WMI
{
	/// <summary>
	/// The service's WMI class SBA_ServiceManager: each method calls the WMI method of the same name
	/// and returns its status; the arguments are in the alphabetical order of their WMI names.
	/// </summary>
	public class ServiceManager
	{
		private const string ClassName = "SBA_ServiceManager";

		public static ManagementScope StaticScope { get; set; }

		private static ManagementBaseObject Invoke(string methodName, params (string Name, object Value)[] inParameters)
		{
			return WmiUtils.InvokeMethod(StaticScope, ClassName, methodName, inParameters);
		}

		/// <summary>
		/// result is assigned before the status is read, so the caller gets both even when the
		/// status is nonzero; a missing result value reads as false.
		/// </summary>
		private static uint InvokeForBool(string methodName, out bool result, params (string Name, object Value)[] inParameters)
		{
			var outParams = Invoke(methodName, inParameters);
			result = Convert.ToBoolean(outParams["result"]);
			return WmiUtils.ReturnValue(outParams);
		}

		/// <summary>
		/// Returns the status as int rather than the uint the other wrappers return.
		/// </summary>
		public static int UnregisterIsvApplication(string appGuidPass)
		{
			return (int)WmiUtils.ReturnValue(Invoke("UnregisterIsvApplication", ("appGuidPass", appGuidPass)));
		}

		/// <summary>
		/// isvRegistrationInfo is read whatever the status, and it is null whenever the method left
		/// that out-parameter unset.
		/// </summary>
		public static uint RegisterIsvApplication(string appRegistrationRequest, char[] servicePassword, out string isvRegistrationInfo)
		{
			var outParams = Invoke("RegisterIsvApplication", ("appRegistrationRequest", appRegistrationRequest), ("servicePassword", servicePassword));
			isvRegistrationInfo = (string)outParams["isvRegistrationInfo"];
			return WmiUtils.ReturnValue(outParams);
		}

		public static uint IgnoreMessage(string applicationId, string applicationName, int applicationSeverityLevel, int eventId, int eventSeverityLevel, string eventSubId, string eventTitle, bool ignore, string message)
		{
			return WmiUtils.ReturnValue(Invoke("IgnoreMessage",
				("applicationId", applicationId), ("applicationName", applicationName), ("applicationSeverityLevel", applicationSeverityLevel),
				("eventId", eventId), ("eventSeverityLevel", eventSeverityLevel), ("eventSubId", eventSubId), ("eventTitle", eventTitle),
				("ignore", ignore), ("message", message)));
		}

		/// <summary>
		/// No in-parameters are passed, so the in-parameter object goes to WMI as
		/// GetMethodParameters built it.
		/// </summary>
		public static uint IsServiceConfigured(out bool result)
		{
			return InvokeForBool("IsServiceConfigured", out result);
		}

		public static uint IsSbaMachine(out bool result)
		{
			return InvokeForBool("IsSbaMachine", out result);
		}

		public static uint IsFwConfigured(out bool result)
		{
			return InvokeForBool("IsFwConfigured", out result);
		}

		/// <summary>
		/// The answer and the status come back separately, so callers need to read both.
		/// </summary>
		public static uint IsServicePasswordOK(char[] servicePassword, out bool result)
		{
			return InvokeForBool("IsServicePasswordOK", out result, ("servicePassword", servicePassword));
		}

		public static uint ChangeServicePassword(char[] currentServicePassword, char[] newServicePassword)
		{
			return WmiUtils.ReturnValue(Invoke("ChangeServicePassword", ("currentServicePassword", currentServicePassword), ("newServicePassword", newServicePassword)));
		}

		public static uint EnrollServiceFull(bool forceFwConfiguration, char[] remediationAnswer, string remediationQuestion, char[] servicePassword)
		{
			return WmiUtils.ReturnValue(Invoke("EnrollServiceFull", ("forceFwConfiguration", forceFwConfiguration), ("remediationAnswer", remediationAnswer),
				("remediationQuestion", remediationQuestion), ("servicePassword", servicePassword)));
		}

		public static uint UnconfigureService(char[] servicePassword)
		{
			return WmiUtils.ReturnValue(Invoke("UnconfigureService", ("servicePassword", servicePassword)));
		}

		/// <summary>
		/// remediationQuestion is read whatever the status, in the same way as isvRegistrationInfo
		/// in RegisterIsvApplication.
		/// </summary>
		public static uint GetRemediationQuestion(out string remediationQuestion)
		{
			var outParams = Invoke("GetRemediationQuestion");
			remediationQuestion = (string)outParams["remediationQuestion"];
			return WmiUtils.ReturnValue(outParams);
		}

		public static uint ResetServicePassword(char[] newServicePassword, char[] remediationAnswer)
		{
			return WmiUtils.ReturnValue(Invoke("ResetServicePassword", ("newServicePassword", newServicePassword), ("remediationAnswer", remediationAnswer)));
		}

		public static uint ResetRemediationInfo(char[] remediationAnswer, string remediationQuestion, char[] servicePassword)
		{
			return WmiUtils.ReturnValue(Invoke("ResetRemediationInfo", ("remediationAnswer", remediationAnswer), ("remediationQuestion", remediationQuestion),
				("servicePassword", servicePassword)));
		}

		public static uint IsUpdateAvailable(out bool result)
		{
			return InvokeForBool("IsUpdateAvailable", out result);
		}

		public static uint CheckForUpdate(out bool result)
		{
			return InvokeForBool("CheckForUpdate", out result);
		}

		public static uint ZeroLastUpdateDate()
		{
			return WmiUtils.ReturnValue(Invoke("ZeroLastUpdateDate"));
		}

		public static uint SwitchServiceCulture(string languageTag)
		{
			return WmiUtils.ReturnValue(Invoke("SwitchServiceCulture", ("languageTag", languageTag)));
		}

		public static uint IsRemediationAnswerOk(char[] remediationAnswer, out bool result)
		{
			return InvokeForBool("IsRemediationAnswerOk", out result, ("remediationAnswer", remediationAnswer));
		}

		/// <summary>
		/// The three arguments identify one message and match the ApplicationId, EventId and
		/// EventSubId properties of Messages.
		/// </summary>
		public static uint Repair(string applicationId, int eventId, string eventSubId)
		{
			return WmiUtils.ReturnValue(Invoke("Repair", ("applicationId", applicationId), ("eventId", eventId), ("eventSubId", eventSubId)));
		}
	}
}
