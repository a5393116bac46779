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
		/// The field has no setter; XmlSerializer fills it by adding to the instance created in the
		/// constructor.
		/// </summary>
		private XmlSerializableDictionary<string, SeverityLevel> _applicationsState;

		[XmlElement("EmailNotificationFilter")]
		public NotificationMessagesFilter EmailNotificationFilter { get; set; }
		
		[XmlElement("WindowsEventLogNotificationFilter")]
		public NotificationMessagesFilter WindowsEventLogNotificationFilter { get; set; }
		
		[XmlElement("ApplicationsState")]
		public XmlSerializableDictionary<string, SeverityLevel> ApplicationsState {
			get { return _applicationsState; }
		}

		/// <summary>
		/// The constructor must create both filters and the dictionary, because the
		/// ApplicationsState property is get-only.
		/// </summary>
		public MessagesConfigurationData()
		{
			EmailNotificationFilter = new NotificationMessagesFilter();
			WindowsEventLogNotificationFilter = new NotificationMessagesFilter();
			_applicationsState = new XmlSerializableDictionary<string, SeverityLevel>();
		}
	}
}
