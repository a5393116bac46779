using System;

namespace Intel.SBA.ServiceManager.Common
{
    /// <summary>
    /// Event message passed between components. Equality and hashing use only ApplicationId,
    /// EventId and EventSubId, so two messages with different text, time or severity still count as
    /// the same event.
    /// </summary>
    public class SbaMessage
    {
        
        /// <summary>
        /// Only printed by the two string methods. It takes no part in equality.
        /// </summary>
        public DateTime Timestamp { get; set; }

        public Guid ApplicationId { get; set; }
        /// <summary>
        /// Gets or sets Application name.
        /// </summary>
        public string ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets Event Id.
        /// </summary>
        public int EventId { get; set; }

        /// <summary>
        /// Gets or sets Event sub Id.
        /// </summary>
        public string EventSubId { get; set; }

        /// <summary>
        /// Gets or sets Event ignore option !
        /// </summary>
        public bool Ignore { get; set; }

        /// <summary>
        /// Gets or sets EventTitle.
        /// </summary>
        public string EventTitle { get; set; }

        /// <summary>
        /// Gets or sets EventMessage.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets SeverityLevel.
        /// </summary>
        public SeverityLevel EventSeverityLevel { get; set; }

        /// <summary>
        /// Gets or sets Application SeverityLevel.
        /// </summary>
        public SeverityLevel ApplicationSeverityLevel { get; set; }

        /// <summary>
        /// Gets or sets Application SendMailFrequency.
        /// </summary>
        public SendMailFrequency SendMailState { get; set; }

        /// <summary>
        /// Gets or sets Need to repair !
        /// </summary>
        public bool NeedRepair { get; set; }

        /// <summary>
        /// Gets or sets Repair Action !
        /// </summary>
        public string RepairAction { get; set; }

        /// <summary>
        /// Uses the localized title, message and application name. ToUnlocalizedString prints the
        /// unlocalized forms.
        /// </summary>
        public override string ToString()
        {
            return
                string.Format(
                    "ApplicationName: {0}\nTimestamp: {1}\nEventId: {2}\nEventTitle: {3}\nMessage: {4}\nEventSeverityLevel: {5}\nApplicationSeverityLevel: {6}\nSendMailState: {7}",
                    ApplicationName, Timestamp, EventId, EventTitle, Message, EventSeverityLevel,
                    ApplicationSeverityLevel, SendMailState);
        }

        /// <summary>
        /// The exact type check makes a subclass instance never equal to an SbaMessage, even when
        /// the key fields match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (SbaMessage)) return false;
            return Equals((SbaMessage) obj);
        }

        private bool Equals(SbaMessage other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Equals on a null EventSubId matches only another null EventSubId. This agrees with
            // GetHashCode, which hashes null as 0.
            return Equals(other.ApplicationId, ApplicationId)
                   && Equals(other.EventId, EventId)
                   && Equals(other.EventSubId, EventSubId);
        }

        /// <summary>
        /// Hashes the same three fields that Equals compares. Changing one without the other breaks
        /// dictionary and set lookups.
        /// </summary>
        public override int GetHashCode()
        {
            // The multiply by 397 may overflow int. Unchecked makes it wrap instead of throw, even
            // if the project turns on overflow checking.
            unchecked
            {
                int result = ApplicationId.GetHashCode();
                result = (result*397) ^ (EventSubId != null ? EventSubId.GetHashCode() : 0);
                result = (result*397) ^ EventId;
                return result;
            }
        }

        public string UnlocalizedMessage { get; set; }

        public string UnlocalizedEventTitle { get; set; }

        /// <summary>
        /// Tab-separated single line built from the unlocalized title, message and application
        /// name. The severity and mail fields are the same as in ToString.
        /// </summary>
        public string ToUnlocalizedString()
        {
            return string.Format("ApplicationName: {0}\t Timestamp: {1}\t EventId: {2}\t EventTitle: {3}\t Message: {4}\t EventSeverityLevel: {5}\t ApplicationSeverityLevel: {6}\t SendMailState: {7}",
                    UnlocloalizedApplicationName, Timestamp, EventId, UnlocalizedEventTitle, UnlocalizedMessage, EventSeverityLevel,
                ApplicationSeverityLevel, SendMailState);
        }

        public string UnlocloalizedApplicationName { get; set; }
    }
}
