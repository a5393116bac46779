/*
 * Error and exit levels, carried as TreasureLakesException.Severity; the values step by ten upward
 * from None.
 */
using System;

namespace Intel.SBA.Common
{
    /// <summary>
    /// None = 0,
    /// MultipleInstanceRunningError = 10,
    /// UnsupportedOperatingSystemErrorCode = 20,
    /// UnhandledCriticalException = 30,    
    /// Shutdown = 40
    /// </summary>
    [Flags]
    public enum ErrorLevel
    {
        None = 0,
        MultipleInstanceRunningError = 10,
        UnsupportedOperatingSystemErrorCode = 20,
        UnhandledCriticalException = 30,
        Shutdown = 40
    }
}
