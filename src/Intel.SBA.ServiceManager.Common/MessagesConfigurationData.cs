/*
 * Holds message configuration that is written to XML: one notification filter for email, one for
 * the Windows event log, and a map from string keys to SeverityLevel. Export with the Shared
 * policy lets MEF give every importer in a container the same instance.
 */
using System.ComponentModel.Composition;
using System.Xml.Serialization;
using Intel.SBA.Utils;

namespace Intel.SBA.ServiceManager.Common
{
	[Export]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class MessagesConfigurationData
	{
		/// <summary>
		/// Backing field for ApplicationsState; assigning the property replaces the dictionary
		/// created in the constructor.
		/// </summary>
		private XmlSerializableDictionary<string, SeverityLevel> _applicationsState;

		[XmlElement("EmailNotificationFilter")]
		public NotificationMessagesFilter EmailNotificationFilter { get; set; }
		
		[XmlElement("WindowsEventLogNotificationFilter")]
		public NotificationMessagesFilter WindowsEventLogNotificationFilter { get; set; }
		
		[XmlElement("ApplicationsState")]
		public XmlSerializableDictionary<string, SeverityLevel> ApplicationsState {
			get { return _applicationsState; }
			set { _applicationsState = value; }
		}

		/// <summary>
		/// The constructor creates both filters and the dictionary, so a new object starts empty.
		/// </summary>
		public MessagesConfigurationData()
		{
			EmailNotificationFilter = new NotificationMessagesFilter();
			WindowsEventLogNotificationFilter = new NotificationMessagesFilter();
			_applicationsState = new XmlSerializableDictionary<string, SeverityLevel>();
		}
	}
}
