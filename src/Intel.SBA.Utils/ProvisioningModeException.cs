/*
 * Signals that settings are under administrator control. ThrowOnError raises it for the
 * AdminControlMode status, and its text is the localized message fixed at construction.
 */
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Intel.SBA.Utils
{
    public class ProvisioningModeException : SBAException
    {
        public ProvisioningModeException()
			: base(MessagesId.ApplicationSettingsViewModel_OverrideSettingsAdminControl)
		{
		}

        public ProvisioningModeException(MessagesId messagesId)
            : base(messagesId)
        {
        }

        /// <summary>
        /// Returns only the message, without the type name or stack trace.
        /// </summary>
        public override string ToString()
        {
            return base.Message;
        }

        public override string Message
        {
            get
            {
                return base.Message;
            }
        }

        protected ProvisioningModeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
    }
}
