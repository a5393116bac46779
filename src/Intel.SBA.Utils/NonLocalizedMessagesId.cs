/*
 * Identifiers kept apart from MessagesId. None is 0, and ReservedForSafeCode pins the rest to
 * start at 0x7000. Each following member takes the next value, ending with TaskFolderPath at
 * 0x7029. This block lies far above MessagesId's range of 0 to 207, so the two enums never share a
 * number.
 */
namespace Intel.SBA.Utils
{
    public enum NonLocalizedMessagesId
    {
        None = 0,

        ReservedForSafeCode = 0x7000,
        ServiceEventLogName,
        GuiEventLogName,

        AppDataPath,
        ServiceDataFileName,
        IntelSoftwareMonitorData,
        SoftwareMonitorData,
        IntelHealthCenterData,
        ProgramDataFolderName,

        IntelSbaMessagesData,

        UiSettingsDataXmlFile,
        UiApplicationsOrderData,
        UiApplicationsData,

        EventLogLogName,

        MailProvidersData,

        IntelPlainName,

        SoftwareMonitorOrderAndDefaultToMonitorData,

        HybridSettingsDataString,
        HybridCommonSettingDataString,
        AutoUpdateDataXmlFile,

        LogsFolderName,

        HealthCenterData,

        HealthCenterOrderAndDefaultRecommendedData,

        ResellerUiSettingsDataXmlFile,

        /// <summary>
        /// AppDataPath1 is 0x7018 and ProgramDataFolderName1 is 0x7019; they are separate from
        /// AppDataPath (0x7003) and ProgramDataFolderName (0x7008).
        /// </summary>
        AppDataPath1,
        ProgramDataFolderName1,

        PCHealthEnglishName,
        SWMonitorEnglishName,
        BackupAndRestoreEnglishName,
        USBBlockerEnglishName,
        WirelessDisplayEnglishName,
        EnergySaverEnglishName,

        GuiData,

        IntelPlainNameEnglish,
        IntelEnergySaverData,

        CommonUiSettingsDataXmlFile,

        Cw,
        Wx,
        StrBusiness,
        StrIt,
        StrIntelSkuWhiteLabel,
        TaskFolderPath,
    }
}
