namespace Intel.SBA.Utils
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Exception in case service could not be configured
    /// </summary>
    public class ServiceNotConfiguredException : SBAException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceNotConfiguredException"/> class.
        /// </summary>
        public ServiceNotConfiguredException()
            : base(MessagesId.ServiceNotConfiguredError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceNotConfiguredException"/> class.
        /// </summary>
        /// <param name="message">
        /// A string specifying the reason for throwing this exception
        /// </param>
        public ServiceNotConfiguredException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceNotConfiguredException"/> class.
        /// </summary>
        /// <param name="message">
        /// error message specifying the reason for exception
        /// </param>
        /// <param name="innerException">
        /// inner exception 
        /// </param>
        public ServiceNotConfiguredException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceNotConfiguredException"/> class.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        protected ServiceNotConfiguredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
