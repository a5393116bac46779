/*
 * Serializable exception that can carry an ErrorLevel. Only the two constructors taking a severity
 * set it; the others leave Severity at its default, ErrorLevel.None, and because the setter is
 * private it cannot change after construction.
 */
using System;
using System.Runtime.Serialization;

namespace Intel.SBA.Common
{
    [Serializable]
	public class TreasureLakesException : Exception
	{
        public TreasureLakesException()
        {}

        public TreasureLakesException(string message)
            : base(message)
        {}

        public TreasureLakesException(string message, ErrorLevel severity)
            : base(message) 
        {
            Severity = severity;
        }

        public TreasureLakesException(string message, Exception inner, ErrorLevel severity)
            : base(message, inner)
        {
            Severity = severity;
        }
        
        public TreasureLakesException(string message, Exception inner)
            : base(message, inner)
        {}

        protected TreasureLakesException(SerializationInfo info, StreamingContext context) : base(info, context)
        {}

        public ErrorLevel Severity { get; private set; }
	}
}
