/*
 * Result codes for service manager operations. NoError is 0, and every failure has its high bit
 * set, so as an int each failure is negative.
 */
namespace Intel.SBA.ServiceManager
{
    public enum Status
    {
        NoError = 0,
        /// <summary>
        /// unchecked is required because 0x80090001 exceeds int.MaxValue; the cast keeps the bits
        /// and yields a negative int.
        /// </summary>
        Failed = unchecked((int)0x80090001),
        InvalidParameter = unchecked((int)0x80090002),
        SourceAlreadyRegistered = unchecked((int)0x80090003),
        SwMonitorNotInitialized = unchecked((int)0x80090004),
        InvalidOperation = unchecked((int)0x80090005),
        PlatformNotSupported = unchecked((int)0x80090006),
        InternalError = unchecked((int)0x80090007),
        Unauthorized = unchecked((int)0x80090008),
        FailedToAccessWmi = unchecked((int)0x80090009),
        NullReturnValue = unchecked((int)0x8009000A),
        MaxSupportedSwToMonitorReached = unchecked((int)0x8009000B),

        //FW Wrap
        PasswordLock = unchecked((int)0x8009000C),
        PasswordLockReboot = unchecked((int)0x8009000D),
        SecurityAnswerLock = unchecked((int)0x8009000E),
        SecurityAnswerReboot = unchecked((int)0x8009000F),

        AdminControlMode = unchecked((int)0x80090010),
    }
}
