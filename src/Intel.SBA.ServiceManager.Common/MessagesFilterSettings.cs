/*
 * Carries one message filter setting for a destination and an application, including a blocked
 * severity level.
 */
using System;
using Intel.SBA.ServiceManager.Common.WMI;

namespace Intel.SBA.ServiceManager.Common
{
	public class MessagesFilterSettings
	{
		private MessageDestination _destinationId;
		/// <summary>
		/// Both enum setters check Enum.IsDefined, so an integer cast that matches no declared
		/// member throws ArgumentOutOfRangeException. The fields themselves start at the zero value
		/// without that check.
		/// </summary>
		private SeverityLevel _blockedSeverityLevel;

		internal MessageDestination DestinationId
		{
			get { return _destinationId; }
			set
			{
				if (!Enum.IsDefined(typeof (MessageDestination), value))
					throw new ArgumentOutOfRangeException("DestinationId");
				_destinationId = value;
			}
		}

		internal string ApplicationName { get; set; }
		internal Guid ApplicationId { get; set; }

		internal SeverityLevel BlockedSeverityLevel
		{
			get { return _blockedSeverityLevel; }
			set
			{
				if (!Enum.IsDefined(typeof (SeverityLevel), value))
					throw new ArgumentOutOfRangeException("BlockedSeverityLevel");
				_blockedSeverityLevel = value;
			}
		}
	}
}
