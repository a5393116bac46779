/*
 * Two exceptions: one takes the caller's message, the other always says Install.cab is no valid
 * cabinet file.
 */
using System;

namespace SbaCustomized
{
    public class SbaNotFoundException : Exception
    {
        public SbaNotFoundException(string message) : base(message)
        {
        }
    }

    public class InvalidCabException : Exception
    {
        public InvalidCabException() : base("Install.cab is not a valid cabinet file")
        {
        }
    }
}
