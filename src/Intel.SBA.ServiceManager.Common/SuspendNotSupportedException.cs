/*
 * Exception for a suspend request that cannot be honoured, catchable as InvalidOperationException.
 */
using System;
using System.Runtime.Serialization;

namespace Intel.SBA.ServiceManager.Common
{
    [Serializable]
    public class SuspendNotSupportedException : InvalidOperationException
    {
        public SuspendNotSupportedException(){}
        public SuspendNotSupportedException(string message) : base(message){}
        public SuspendNotSupportedException(string message, Exception innerException) : base(message, innerException){}

        /// <summary>
        /// Lets the runtime rebuild this exception when it is deserialized.
        /// </summary>
        protected SuspendNotSupportedException(SerializationInfo info, StreamingContext context) : base(info, context){}
    }
}
