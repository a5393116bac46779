/*
 * An SBAException that carries a Status code from the communication layer and builds its message
 * from a localized template filled with that code. ThrowOnError raises it for every status except
 * NoError and AdminControlMode, and the status survives serialization through the paired
 * constructor and GetObjectData.
 */
using Intel.SBA.ServiceManager.Common;
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Intel.SBA.Utils
{
    [Serializable]
    public class CommunicationLayerException : SBAException
    {
        private readonly Status _status;

        public CommunicationLayerException()
            : base(MessagesId.CommunicationLayerException)
        {
            // Without an explicit code the status defaults to Failed.
            this._status = Status.Failed;
        }

        public CommunicationLayerException(Status status)
            : base(MessagesId.CommunicationLayerException)
        {
            this._status = status;
        }

        public CommunicationLayerException(Status status, Exception innerException)
            : base(MessagesId.CommunicationLayerException, innerException)
        {
            this._status = status;
        }

        public override string Message
        {
            get
            {
                // The text is formatted on every read from the localized template and _status, in
                // place of the base message set by the constructor.
                return string.Format(LocalizedMessages.GetMessage(MessagesId.CommunicationLayerExceptionFormatedMessage), _status);
            }
        }

        public override string ToString()
        {
            return this.Message;
        }

        public Status Status
        {
            get
            {
                return this._status;
            }
        }

        public static implicit operator String(CommunicationLayerException rhs)
        {
            return rhs.Message;
        }

        protected CommunicationLayerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
            // Reads the int stored under the same key that GetObjectData writes, so the two key
            // strings must stay in step.
            this._status = (Status)info.GetInt32("Status");
		}

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Status", (int)this._status);
        }
    }
}
