/*
 * Two enums with implicit sequential values. MessageDestination runs from NotificationArea as 0
 * through Twitter as 4. MessagesId has 208 members, from None as 0 to
 * UnableToSendASequencToTheBehavior as 207, and each one after None takes the previous value plus
 * one. Because no value after None is written out, adding, removing or reordering a member
 * renumbers every later member and changes what any stored number resolves to. ILogger.LogEventLog
 * takes a MessagesId as its eventId parameter.
 */
namespace Intel.SBA.Utils
{
    public enum MessageDestination
    {
        /// <summary>
        /// NotificationArea is 0, so default(MessageDestination) and an uninitialized field of this
        /// type both read as NotificationArea.
        /// </summary>
        NotificationArea,
        WindowsEventLog,
        SMS,
        Mail,
        Twitter,
    }

    public enum MessagesId
    {
        /// <summary>
        /// None being 0 makes it the default, so an unset MessagesId field reads as None.
        /// </summary>
        None = 0,

        /// <summary>
        /// These six run from 1 to 6: LogFileMoveError is 1 and XmlFileSaveError is 6.
        /// </summary>
        LogFileMoveError,
        LogFileOpenError,
        LogFileWriteError,
        ServiceStartError,
        XmlFileLoadError,
        XmlFileSaveError,

        ServicePasswordTooLong,
        RemediationQuestionTooLong,

        /// <summary>
        /// ServiceConfigured is 9 and ResetRemediationInfo is 11.
        /// </summary>
        ServiceConfigured,
        ChangeServicePassword,
        ResetRemediationInfo,
        
        MonitoredSwStoppedRunning,

        MonitoredSwNotRunning,

        SwMonitoringCreationFailed,

        UsbBlockingCreationFailed,

        SoftwareMonitorConfiguredSuccessfully,

        MonitoredSwReturnToRunning,

        MonitoredSwFailedAccessSba,

        ServiceNotConfiguredError,

        /// <summary>
        /// FwError through FwNotConfigured take 20 to 23.
        /// </summary>
        FwError,
        FwUnknownError,
        UserIsNotAdministrator,
        FwNotConfigured,

        ProductName,
        WrongPassword,
        AdminPrivilegesRequired,
        ApplicationRequiresPrivileges,
        SoftwareMonitorApplicationName,
        Expired,
        
        HealthCenterTaskSettingsError,
        HealthCenterTaskSettingsErrorFormattedMessage,
        HealthCenterTaskConfigurationError,

        HealthCenterTaskConfigurationSuccess,
        HealthCenterTaskConfigurationSuccessFormattedMessage,

        CommunicationLayerException,
        /// <summary>
        /// This member is spelled FormatedMessage, with one t, and is 36, so any lookup by name
        /// must use this exact spelling.
        /// </summary>
        CommunicationLayerExceptionFormatedMessage,

        FwUserPasswordTooLong,
        RemediationAnswerAnswerTooLong,

        UnknownError,

        HealthCenterTaskScheduleError,
        HealthCenterTaskScheduleErrorFormattedMessage,
        GeneralErrorWithErrorCodeFormattedMessage,
        /// <summary>
        /// InternalError here is 43, which is unrelated to Status.InternalError (0x80090007) and
        /// UpdateCommandStatus.InternalError (1); converting between these enums by number gives a
        /// different member.
        /// </summary>
        InternalError,

        HealthCenterCantGetAlarmClock,

        SettingsError,
        AlarmClockSettingsError,
        UsbBlockingApplicationName,
        UsbBlockingPolicySet,
        UsbBlockingWhiteListSet,
        UsbBlockingDeviceBlocked,
        UsbBlockingDeviceBlockedDetails,

        InvalidHealthCenterTaskTypeFormattedMessage,

        HealthCenterDisabledTaskScheduleError,

        ServiceEnrollmentSuccess,

        FwAlreadyConfigured,

        AlarmClockSettingsSuccess,
        AlarmClockInconsistenceError,
        SoftwareMonitorConfigurationFilesMissingCorrupted,
        CriticalError,

        HealthCenterTaskSchedulerTasksDescription,
        
        GenericApplicationName,

        SetEmailSettings,
        EmailSettingsSuccess,
        
        SendTestEmail,
        SendTestMailFails,
        SentTestMailSuccess,
        MailClient,
        SendMailFails,
        SentMailSuccess,

        ApplicatioNameEmpty,
        ApplicationNameContainsIntelName,

        MissingOemLogo,
        SingleFormatPlaceholder,

        SendTestEmailSubject,

        SentTestMailBodyFormatted,

        ProductNameWithNoRestrictedMark,

        /// <summary>
        /// Warning is 77, Error 78 and Message 79. These differ from SeverityLevel.Warning (2) and
        /// Error (3) and from LoggingLevel.Warning (2) and Error (3), so they cannot be cast
        /// across.
        /// </summary>
        Warning,
        Error,
        Message,

        MailSubjectPluralFormatted,
        MailSubjectSingularFormatted,
        MailBodyHeaderPluralFormatted,
        MailBodyHeaderSingularFormatted,

        BackupRecover,

        MissingResellerLogo,

        AddApplicationWithNoIconError,

        AddApplicationWithNoNameError,

        MissingDesktopIcon,
        MissingTrayIconSuccess,
        MissingTrayIconWarning,
        MissingTrayIconError,

        MissingAccentColor,

        AccentColorIsIntelError,
        EnergySaverDescription,

        EnergySaverApplicationName,
        UsbBlockerDescription,
        WirelessDisplayDescription,
        WirelessDisplayApplicationName,
        DataBackupAndRestoreApplicationName,
        PcHealthApplicationName,

        MissingCompanyNameInContactDetails,
        MissingSupportPhoneNumbersInContactDetails,
        MissingSupportEmailAndWebsiteInContactDetails,

        ReplaceString,
        RestoreDefaultString,
        SupportPhoneNumberDefaultString,
        CompanyWebsiteDescription,
        CompanyMailingAddress,
        MissingSoftwareMonitorApplicationName,

        MissingSoftwareMonitorExecutableName,
        DuplicateSoftwareMonitorApplicationName,

        BackupRecoverTaskName,
        ServiceDescription,

        BackupPartitionExist,
        PoweredByIntelString,
        Eula,

        /// <summary>
        /// These five status entries take 117 to 121.
        /// </summary>
        SwMonitorNotSetupToMonitorStatusString,
        SwMonitorDisabledStatusString,
        SwMonitorRunningStatusString,
        SwMonitorUnInstalledStatusString,
        SwMonitorNotMonitoredYetStatusString,
        
        DuplicateCustomApplicationName,

        SwMonitorAttempingToMonitorMoreThanMax,
        SwMonitorAttempingToShowMoreThanMax,

        FirefoxIsUpError,

        SendMailFailsInfo,

        BackupRecoverTaskScheduleError,

        InvalidSupportEmailInContactDetails,
        TasksString,

        AddApplicationNoIcoExtension,

        /// <summary>
        /// PcHealthDescription is 131.
        /// </summary>
        PcHealthDescription,

        FailedToGetUpdateStatusWithError,
        FailedToGetUpdateStatus,
        UpdateIsAvailable,

        /// <summary>
        /// PCHealthDescription is 135 and differs from PcHealthDescription only in letter case, so
        /// a case-insensitive name lookup cannot tell the two apart.
        /// </summary>
        PCHealthDescription,

        PlatformTypeNotSupported,

        UnsignedXmlWarningFormatted,

        /// <summary>
        /// NoXmlSignature through InvalidCertificate take 138 to 141.
        /// </summary>
        NoXmlSignature,
        MultipleXmlSignatures,
        InvalidSignature,
        InvalidCertificate,

        /// <summary>
        /// ServiceStart is 142 and ServiceStop is 143.
        /// </summary>
        ServiceStart, 
        ServiceStop,

        DeletedOrCorruptedServiceData,

        DeletedOrCorruptedMessagesData,

        PassCertificationStep,
        DuplicateCertificate,

        IntelLicenseAgreement,
        WizardMissingLicenseAgreement,
        HealthCenterConfigurationFilesMissingCorrupted,
        TangoCreekAgreement,

        XmlCorruptedFileFormatted,
        XmlWarningInvalidCertificateFormatted,
        XmlWarningInvalidCertificateOfflineRevocationFormatted,
        
        FailedToLoadCulture,

        /// <summary>
        /// These four are 156 to 159. They share names with Status.PasswordLock and its neighbours
        /// (0x8009000C onward) but not their numbers, so any mapping between the two enums has to
        /// be written explicitly.
        /// </summary>
        MessagePasswordLock,
        MessagePasswordLockReboot,
        MessageSecurityAnswerLock,
        MessageSecurityAnswerReboot,

        PowerSettingsNotSupported,

        MessageServiceNotRunning,

        MessageServiceNotRunningUninstall,

        EnergySaverTaskSettingsError,
        EnergySaverTaskSettingsErrorFormattedMessage,
        EnergySaverTaskConfigurationError,

        EnergySaverTaskConfigurationSuccess,
        EnergySaverTaskConfigurationSuccessFormattedMessage,

        EnergySaverCantGetAlarmClock,

        InvalidEnergySaverTaskTypeFormattedMessage,

        EnergySaverTaskSchedulerTasksDescription,

        EnergySaverSleepWarning1,
        EnergySaverSleepWarning2,

        CompanyNameTitle,
        CompanySupportEmailDescriptionTitle,
        CompanyWebSiteTitle,
        CompanySupportPhoneNumberTitle,

        UnsignedCustomizedXml,

        MessagePleaseWait,
        ApplicationSettingsViewModel_OverrideSettingsAdminControl,

        PassCertificationStep1,

        IntelCodeCompromisedCanContinue,
        IntelCodeCompromisedCannotContinue,

        /// <summary>
        /// The six text entries take 183 to 188 in order, so Text1 + 5 gives Text6.
        /// </summary>
        MessageSBANotConfigured_Text1,
        MessageSBANotConfigured_Text2, 
        MessageSBANotConfigured_Text3, 
        MessageSBANotConfigured_Text4, 
        MessageSBANotConfigured_Text5,
        MessageSBANotConfigured_Text6,

        HealthCenterTaskCorrupted,

        MonitoredSwCorrupted,  

        /// <summary>
        /// Info is 191, unrelated to LoggingLevel.Info (1).
        /// </summary>
        Info,
        LoginFailed,
        MsgCommunicationLayerException,
        MsgTimeoutException,
        Updating,
        DefaultFolderGroupUsed,
        WindowsUpdateConfigurationException,
        ApplicationStatus,
        PcHealthCheckupHealthyStatusString,
        PcHealthCheckupIgnoredStatusString,
        PcHealthCheckupNotHealthyStatusString,
        PcHealthCheckupUpdatedStatusString,
        ResultLimitReachedFor,
        ServiceNotRegistered,
        SomeSoftwaresNotFound,
        TamperingDetected,
        /// <summary>
        /// As the last member, with the value 207, this is the only place where a new member can be
        /// appended without renumbering existing ones.
        /// </summary>
        UnableToSendASequencToTheBehavior,
    }
}
