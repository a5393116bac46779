/*
 * Event argument carrying one settable Value; the parameterless constructor leaves it at
 * default(T).
 */
using System;

namespace Intel.SBA.Common
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs()
        { 
        }

        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
    }
}
