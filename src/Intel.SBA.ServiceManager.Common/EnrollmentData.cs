/*
 * Holds enrollment state that XmlSerializer maps to named elements: a configured flag, service
 * credentials, the last known culture, and two session locker records, one for the password and
 * one for the remediation answer.
 */
using System.ComponentModel.Composition;
using System.Xml.Serialization;

namespace Intel.SBA.ServiceManager.Common
{
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class EnrollmentData
	{
		[XmlElement("ServiceConfigured")]
		public bool ServiceConfigured { get; set; }

		[XmlElement("ServiceCredentials")]
		public ServiceCredentials ServiceCredentials{ get; set; }

		[XmlElement("LastKnownCulture")]
		public string LastKnownCulture { get; set; }

		[XmlElement("PasswordSessionData")]
		public SessionLockerData PasswordSessionData { get; set; }

		[XmlElement("RemediationAnswerSessionData")]
		public SessionLockerData RemediationAnswerSessionData { get; set; }

		/// <summary>
		/// Creates the object-typed members so a new instance can be used before anything is
		/// loaded; LastKnownCulture is left null.
		/// </summary>
		public EnrollmentData()
		{
			ServiceCredentials = new ServiceCredentials();
			ServiceConfigured = false;
			PasswordSessionData = new SessionLockerData();
			RemediationAnswerSessionData = new SessionLockerData();
		}
	}
}
