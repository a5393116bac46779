/*
 * Base exception whose message is looked up by message ID and filled in with string.Format at
 * construction, keeping the event ID for later checks. Status conversion reads EventId to spot the
 * password lockout messages. Subclasses such as CommunicationLayerException and
 * ProvisioningModeException pass their own IDs through these constructors.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Intel.SBA.Utils
{
    /// <summary>
    /// Exception with configuration messages ID. 
    /// </summary>
    [Serializable]
    public class SBAException : Exception
    {
        #region Private Members

        /// <summary>
        /// Stays at the enum's default value when one of the plain string constructors is used.
        /// </summary>
        private MessagesId _eventId;
        private MessagesId _descriptionId;

        #endregion

        /// <summary>
        /// Gets message ID returned for event/operation with which exception is associated.
        /// </summary>
        public MessagesId EventId
        {
            get { return _eventId; }
        }

        /// <summary>
        /// The two-ID overloads fetch one template for the event and description pair, and args
        /// fill its placeholders. A template that refers to more arguments than are passed makes
        /// string.Format throw FormatException.
        /// </summary>
        public SBAException(MessagesId eventId, MessagesId descriptionId, params object[] args)
            : base(string.Format(LocalizedMessages.GetMessage(eventId, descriptionId), args))  
        {
            _eventId = eventId;
            _descriptionId = descriptionId;
        }

        public SBAException(MessagesId eventId, MessagesId descriptionId, Exception innerException, params object[] args)
            : base(string.Format(LocalizedMessages.GetMessage(eventId, descriptionId), args), innerException)
        {
            _eventId = eventId;
            _descriptionId = descriptionId;
        }

        /// <summary>
        /// With a single ID, the description ID is set to None.
        /// </summary>
        public SBAException(MessagesId eventId, params object[] args)
            : base(string.Format(LocalizedMessages.GetMessage(eventId), args))
        {
            _eventId = eventId;
            _descriptionId = MessagesId.None;
        }

        public SBAException(MessagesId eventId, Exception innerException, params object[] args)
            : base(string.Format(LocalizedMessages.GetMessage(eventId), args), innerException)
        {
            _eventId = eventId;
            _descriptionId = MessagesId.None;
        }

        public SBAException(string message)
            : base(message)
        {
        }

        public SBAException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected SBAException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
