/*
 * Shared enumerations for monitored software states, scheduled task kinds, frequencies and
 * outcomes, the two kinds of monitored software, and integer result codes. None of them sets
 * explicit values except Status, whose members carry fixed codes.
 */
namespace Intel.SBA.ServiceManager.Common
{
    /// <summary>
    /// Members get integers from zero in declaration order, so inserting or reordering a member
    /// shifts the stored value of every member after it.
    /// </summary>
    public enum SoftwareState
    {
        NotMonitoredYet,
        Stopped,
        StartPending,
        StopPending,
        Running,
        ContinuePending,
        PausePending,
        Paused,
        Initialized,
        Ready,
        Standby,
        Terminated,
        Suspended,
        Transition,
        NoThreads,
        NotExist,
        InTransitionTooLong,
        UnInstalled,
        Unknown,
        NotConfigured,
        Incomplete,
        Successful,
        Disabled,
        Corrupted,
        Ignored,
        Unavailable,
        Waiting,
        NotDetected,
        IgnorePermenantly
    }

    public enum TaskFrequency
    {
        /// <summary>
        /// None is zero, so it is the value of an unset TaskFrequency field.
        /// </summary>
        None,
        Daily,
        Weekly,
        Monthly,
        LastDayOfTheMonth,
        UponBoot
    }

    public enum TaskType
    {
        WindowsTaskScheduler,
        WindowsUpdate,
        DiskDefrag,
        WindowsBackupAndRestore,
        ServiceTools,
        WindowsMaintenance,
        CpuMemoryStressTest,
        MemoryCpuStressTest,
        NonIntel,
        Task
    }

    public enum TaskStatus
    {
        /// <summary>
        /// None is zero, so a TaskStatus field that was never assigned reads as None.
        /// </summary>
        None,
        NotConfigured,
        MisConfigured,
        Incomplete,
        Successful,
        Disabled,
        Configured,
        Missed,
        Corrupted,
        Running,
        Failed,
        Ignored,
        FailedAndMisconfigured,
        Unsupported
    }

    public enum SoftwareType
    {
        Process,
        Service
    }


    /// <summary>
    /// NoError is zero and every other member is negative, because each of their codes has the top
    /// bit set.
    /// </summary>
    public enum Status
    {
        NoError = 0x00000000,
        /// <summary>
        /// Hex literals above int.MaxValue are typed uint, so the unchecked cast is needed to wrap
        /// them into int; for example, 0x80090001 becomes -2146893823.
        /// </summary>
        Failed = unchecked((int) 0x80090001),
        InvalidParameter = unchecked((int) 0x80090002),
        SourceAlreadyRegistered = unchecked((int) 0x80090003),
        SwMonitorNotInitialized = unchecked((int) 0x80090004),
        InvalidOperation = unchecked((int) 0x80090005),
        PlatformNotSupported = unchecked((int) 0x80090006),
        InternalError = unchecked((int) 0x80090007),
        Unauthorized = unchecked((int) 0x80090008),
        FailedToAccessWmi = unchecked((int) 0x80090009),
        NullReturnValue = unchecked((int) 0x8009000A),
        MaxSupportedSwToMonitorReached = unchecked((int) 0x8009000B),
        PasswordLock = unchecked((int) 0x8009000C),
        PasswordLockReboot = unchecked((int) 0x8009000D),
        SecurityAnswerLock = unchecked((int) 0x8009000E),
        SecurityAnswerReboot = unchecked((int) 0x8009000F),
        AdminControlMode = unchecked((int) 0x80090010),
        SuspendNotSupported = unchecked((int) 0x80090011),
        WmiServiceUnavailable = unchecked((int) 0x80090012),
        WmiClassNotFound = unchecked((int) 0x80090013),
        Wbemexception = unchecked((int) 0x80090014),
        CommunicationLayerException = unchecked((int) 0x80090015),
        TimoutException = unchecked((int) 0x80090016)
    }
}
