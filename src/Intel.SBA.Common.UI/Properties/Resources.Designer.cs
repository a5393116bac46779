#pragma warning disable 1591

namespace Intel.SBA.Common.UI.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Intel.SBA.Common.UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        public static string AboutDetailsView_AppDescription {
            get {
                return ResourceManager.GetString("AboutDetailsView_AppDescription", resourceCulture);
            }
        }
        
        public static string AboutDetailsView_AppVersion {
            get {
                return ResourceManager.GetString("AboutDetailsView_AppVersion", resourceCulture);
            }
        }
        
        public static string AboutDetailsView_IntelCopyrights {
            get {
                return ResourceManager.GetString("AboutDetailsView_IntelCopyrights", resourceCulture);
            }
        }
        
        public static string ACTION {
            get {
                return ResourceManager.GetString("ACTION", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsView_AllApplications {
            get {
                return ResourceManager.GetString("AlertCenterDetailsView_AllApplications", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsView_APPLICATION {
            get {
                return ResourceManager.GetString("AlertCenterDetailsView_APPLICATION", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsView_DATE {
            get {
                return ResourceManager.GetString("AlertCenterDetailsView_DATE", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsView_Error {
            get {
                return ResourceManager.GetString("AlertCenterDetailsView_Error", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsView_EVENT {
            get {
                return ResourceManager.GetString("AlertCenterDetailsView_EVENT", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsView_IGNORE {
            get {
                return ResourceManager.GetString("AlertCenterDetailsView_IGNORE", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsView_STATUS {
            get {
                return ResourceManager.GetString("AlertCenterDetailsView_STATUS", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsView_Successful {
            get {
                return ResourceManager.GetString("AlertCenterDetailsView_Successful", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsView_TIME {
            get {
                return ResourceManager.GetString("AlertCenterDetailsView_TIME", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsViewModel_AllStatuses {
            get {
                return ResourceManager.GetString("AlertCenterDetailsViewModel_AllStatuses", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsViewModel_None {
            get {
                return ResourceManager.GetString("AlertCenterDetailsViewModel_None", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsViewModel_Past14Days {
            get {
                return ResourceManager.GetString("AlertCenterDetailsViewModel_Past14Days", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsViewModel_Past3Months_Past {
            get {
                return ResourceManager.GetString("AlertCenterDetailsViewModel_Past3Months_Past", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsViewModel_Past7Days {
            get {
                return ResourceManager.GetString("AlertCenterDetailsViewModel_Past7Days", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsViewModel_PastMonth {
            get {
                return ResourceManager.GetString("AlertCenterDetailsViewModel_PastMonth", resourceCulture);
            }
        }
        
        public static string AlertCenterDetailsViewModel_Warning {
            get {
                return ResourceManager.GetString("AlertCenterDetailsViewModel_Warning", resourceCulture);
            }
        }
        
        public static string AlertCenterViewModel_Title_Alert_Center {
            get {
                return ResourceManager.GetString("AlertCenterViewModel_Title_Alert_Center", resourceCulture);
            }
        }
        
        public static string Alerts {
            get {
                return ResourceManager.GetString("Alerts", resourceCulture);
            }
        }
        
        public static string ALERTS_ {
            get {
                return ResourceManager.GetString("ALERTS_", resourceCulture);
            }
        }
        
        public static string AlertsView_AutomicallyRecievePCHealthCenterAlerts {
            get {
                return ResourceManager.GetString("AlertsView_AutomicallyRecievePCHealthCenterAlerts", resourceCulture);
            }
        }
        
        public static string AlertsView_balloon {
            get {
                return ResourceManager.GetString("AlertsView_balloon", resourceCulture);
            }
        }
        
        public static string AlertsView_EnterEmail {
            get {
                return ResourceManager.GetString("AlertsView_EnterEmail", resourceCulture);
            }
        }
        
        public static string AlertsView_Immediately {
            get {
                return ResourceManager.GetString("AlertsView_Immediately", resourceCulture);
            }
        }
        
        public static string AlertsView_MailSettingsLink {
            get {
                return ResourceManager.GetString("AlertsView_MailSettingsLink", resourceCulture);
            }
        }
        
        public static string AlertsView_NeedToConfigureMailSettings {
            get {
                return ResourceManager.GetString("AlertsView_NeedToConfigureMailSettings", resourceCulture);
            }
        }
        
        public static string AlertsView_Onceaday {
            get {
                return ResourceManager.GetString("AlertsView_Onceaday", resourceCulture);
            }
        }
        
        public static string AlertsView_RreceiveStatusAlertsEmail {
            get {
                return ResourceManager.GetString("AlertsView_RreceiveStatusAlertsEmail", resourceCulture);
            }
        }
        
        public static string AlertsView_SendEmailsAlertsWhenProblemOccurs {
            get {
                return ResourceManager.GetString("AlertsView_SendEmailsAlertsWhenProblemOccurs", resourceCulture);
            }
        }
        
        public static string AlertsView_WouldYouReceiveMail {
            get {
                return ResourceManager.GetString("AlertsView_WouldYouReceiveMail", resourceCulture);
            }
        }
        
        public static string AlertsView_YesEmailAlerts {
            get {
                return ResourceManager.GetString("AlertsView_YesEmailAlerts", resourceCulture);
            }
        }
        
        public static string App_Shutdown_UnsupportedPlatform {
            get {
                return ResourceManager.GetString("App_Shutdown_UnsupportedPlatform", resourceCulture);
            }
        }
        
        public static string App_ShutdownIfExpired {
            get {
                return ResourceManager.GetString("App_ShutdownIfExpired", resourceCulture);
            }
        }
        
        public static string ApplicationModel_ApplicationModel_Backup_ShortDescription {
            get {
                return ResourceManager.GetString("ApplicationModel_ApplicationModel_Backup_ShortDescription", resourceCulture);
            }
        }
        
        public static string ApplicationSettingsDetailsView_ImportAndExportSettings {
            get {
                return ResourceManager.GetString("ApplicationSettingsDetailsView_ImportAndExportSettings", resourceCulture);
            }
        }
        
        public static string ApplicationSettingsDetailsView_PasswordSettings {
            get {
                return ResourceManager.GetString("ApplicationSettingsDetailsView_PasswordSettings", resourceCulture);
            }
        }
        
        public static string ApplicationSettingsDetailsView_SendMailSettings {
            get {
                return ResourceManager.GetString("ApplicationSettingsDetailsView_SendMailSettings", resourceCulture);
            }
        }
        
        public static string ApplicationSettingsView_Cancel_Command {
            get {
                return ResourceManager.GetString("ApplicationSettingsView_Cancel_Command", resourceCulture);
            }
        }
        
        public static string ApplicationSettingsView_Save_Command {
            get {
                return ResourceManager.GetString("ApplicationSettingsView_Save_Command", resourceCulture);
            }
        }
        
        public static string ApplicationSettingsView_Settings {
            get {
                return ResourceManager.GetString("ApplicationSettingsView_Settings", resourceCulture);
            }
        }
        
        public static string ApplicationSettingsViewModel_ErrorSavingPassword {
            get {
                return ResourceManager.GetString("ApplicationSettingsViewModel_ErrorSavingPassword", resourceCulture);
            }
        }
        
        public static string ApplicationSettingsViewModel_OverrideSettings {
            get {
                return ResourceManager.GetString("ApplicationSettingsViewModel_OverrideSettings", resourceCulture);
            }
        }
        
        public static string AudioPlayer {
            get {
                return ResourceManager.GetString("AudioPlayer", resourceCulture);
            }
        }
        
        public static string AudioVideoDevices {
            get {
                return ResourceManager.GetString("AudioVideoDevices", resourceCulture);
            }
        }
        
        public static string BackupAndRestoreSelectionHelpDetailsView_Creating_a_local_storage_volume {
            get {
                return ResourceManager.GetString("BackupAndRestoreSelectionHelpDetailsView_Creating_a_local_storage_volume", resourceCulture);
            }
        }
        
        public static string BackupAndRestoreSelectionHelpDetailsView_DataAtRisk {
            get {
                return ResourceManager.GetString("BackupAndRestoreSelectionHelpDetailsView_DataAtRisk", resourceCulture);
            }
        }
        
        public static string BackupAndRestoreSelectionHelpDetailsView_If_you_often_work_outside {
            get {
                return ResourceManager.GetString("BackupAndRestoreSelectionHelpDetailsView_If_you_often_work_outside", resourceCulture);
            }
        }
        
        public static string BackupAndRestoreSelectionHelpDetailsView_Local_backup_files_will_automatically {
            get {
                return ResourceManager.GetString("BackupAndRestoreSelectionHelpDetailsView_Local_backup_files_will_automatically", resourceCulture);
            }
        }
        
        public static string BackupAndRestoreSelectionHelpDetailsView_LocalBackupsExternalBackups {
            get {
                return ResourceManager.GetString("BackupAndRestoreSelectionHelpDetailsView_LocalBackupsExternalBackups", resourceCulture);
            }
        }
        
        public static string BackupRecover_BackupScheduleString_You_are_backing_up_files_daily {
            get {
                return ResourceManager.GetString("BackupRecover_BackupScheduleString_You_are_backing_up_files_daily", resourceCulture);
            }
        }
        
        public static string BackupRecover_BackupScheduleString_You_are_backing_up_files_on_the__0__of_each_month {
            get {
                return ResourceManager.GetString("BackupRecover_BackupScheduleString_You_are_backing_up_files_on_the__0__of_each_month", resourceCulture);
            }
        }
        
        public static string BackupRecover_BackupScheduleString_You_are_backing_up_files_on_the_last_day_of_each_month_ {
            get {
                return ResourceManager.GetString("BackupRecover_BackupScheduleString_You_are_backing_up_files_on_the_last_day_of_each_month_", resourceCulture);
            }
        }
        
        public static string BackupRecover_BackupScheduleString_You_are_backing_up_weekly {
            get {
                return ResourceManager.GetString("BackupRecover_BackupScheduleString_You_are_backing_up_weekly", resourceCulture);
            }
        }
        
        public static string BackupRecover_SummaryViewModel_NotYetSetUp {
            get {
                return ResourceManager.GetString("BackupRecover_SummaryViewModel_NotYetSetUp", resourceCulture);
            }
        }
        
        public static string BackupRecover_Tasks_Last_Backup {
            get {
                return ResourceManager.GetString("BackupRecover_Tasks_Last_Backup", resourceCulture);
            }
        }
        
        public static string BackupRecover_Tasks_Next_Backup {
            get {
                return ResourceManager.GetString("BackupRecover_Tasks_Next_Backup", resourceCulture);
            }
        }
        
        public static string BadParameter {
            get {
                return ResourceManager.GetString("BadParameter", resourceCulture);
            }
        }
        
        public static string BloodGlucoseMonitor {
            get {
                return ResourceManager.GetString("BloodGlucoseMonitor", resourceCulture);
            }
        }
        
        public static string BloodPressureCuff {
            get {
                return ResourceManager.GetString("BloodPressureCuff", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CaseStudies {
            get {
                return ResourceManager.GetString("CaseStudies", resourceCulture);
            }
        }
        
        public static string CheckNow {
            get {
                return ResourceManager.GetString("CheckNow", resourceCulture);
            }
        }
        
        public static string CheckUpdateError {
            get {
                return ResourceManager.GetString("CheckUpdateError", resourceCulture);
            }
        }
        
        public static string Configured {
            get {
                return ResourceManager.GetString("Configured", resourceCulture);
            }
        }
        
        public static string Daily {
            get {
                return ResourceManager.GetString("Daily", resourceCulture);
            }
        }
        
        public static string Data_Backup_and_Restore_App_Name {
            get {
                return ResourceManager.GetString("Data_Backup_and_Restore_App_Name", resourceCulture);
            }
        }
        
        public static string DayofWeek {
            get {
                return ResourceManager.GetString("DayofWeek", resourceCulture);
            }
        }
        
        public static string DeviceExceptionsView_AlloTtheseDevices {
            get {
                return ResourceManager.GetString("DeviceExceptionsView_AlloTtheseDevices", resourceCulture);
            }
        }
        
        public static string DeviceExceptionsView_NoExceptionsAllowed {
            get {
                return ResourceManager.GetString("DeviceExceptionsView_NoExceptionsAllowed", resourceCulture);
            }
        }
        
        public static string DeviceExceptionsView_RefreshDevices {
            get {
                return ResourceManager.GetString("DeviceExceptionsView_RefreshDevices", resourceCulture);
            }
        }
        
        public static string DeviceExceptionsView_SomeUSBDevicesInternal {
            get {
                return ResourceManager.GetString("DeviceExceptionsView_SomeUSBDevicesInternal", resourceCulture);
            }
        }
        
        public static string DeviceExceptionsView_USB_DEVICE_DETECTED {
            get {
                return ResourceManager.GetString("DeviceExceptionsView_USB_DEVICE_DETECTED", resourceCulture);
            }
        }
        
        public static string DeviceExceptionsView_USB_DEVICE_EXCEPTIONS {
            get {
                return ResourceManager.GetString("DeviceExceptionsView_USB_DEVICE_EXCEPTIONS", resourceCulture);
            }
        }
        
        public static string DEVICES {
            get {
                return ResourceManager.GetString("DEVICES", resourceCulture);
            }
        }
        
        public static string DevicesView_USBDevicesAllowed {
            get {
                return ResourceManager.GetString("DevicesView_USBDevicesAllowed", resourceCulture);
            }
        }
        
        public static string DigitalCamera {
            get {
                return ResourceManager.GetString("DigitalCamera", resourceCulture);
            }
        }
        
        public static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }
        
        public static string DontDownload {
            get {
                return ResourceManager.GetString("DontDownload", resourceCulture);
            }
        }
        
        public static string DontRemindeUpdate {
            get {
                return ResourceManager.GetString("DontRemindeUpdate", resourceCulture);
            }
        }
        
        public static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }
        
        public static string DownloadError {
            get {
                return ResourceManager.GetString("DownloadError", resourceCulture);
            }
        }
        
        public static string DownloadFailedWithError {
            get {
                return ResourceManager.GetString("DownloadFailedWithError", resourceCulture);
            }
        }
        
        public static string EmailSettingsInvalidField {
            get {
                return ResourceManager.GetString("EmailSettingsInvalidField", resourceCulture);
            }
        }
        
        public static string EmailSettingsRequiredField {
            get {
                return ResourceManager.GetString("EmailSettingsRequiredField", resourceCulture);
            }
        }
        
        public static string EmailSettingsView_ClearFieldsTestEmail {
            get {
                return ResourceManager.GetString("EmailSettingsView_ClearFieldsTestEmail", resourceCulture);
            }
        }
        
        public static string EmailSettingsView_ComputerNameDescription {
            get {
                return ResourceManager.GetString("EmailSettingsView_ComputerNameDescription", resourceCulture);
            }
        }
        
        public static string EmailSettingsView_ComputerNameHeader {
            get {
                return ResourceManager.GetString("EmailSettingsView_ComputerNameHeader", resourceCulture);
            }
        }
        
        public static string EmailSettingsView_EmailAddress {
            get {
                return ResourceManager.GetString("EmailSettingsView_EmailAddress", resourceCulture);
            }
        }
        
        public static string EmailSettingsView_EmailPassword {
            get {
                return ResourceManager.GetString("EmailSettingsView_EmailPassword", resourceCulture);
            }
        }
        
        public static string EmailSettingsView_OutgoingMailServer {
            get {
                return ResourceManager.GetString("EmailSettingsView_OutgoingMailServer", resourceCulture);
            }
        }
        
        public static string EmailSettingsView_Port {
            get {
                return ResourceManager.GetString("EmailSettingsView_Port", resourceCulture);
            }
        }
        
        public static string EmailSettingsView_SendMailAccountDetails {
            get {
                return ResourceManager.GetString("EmailSettingsView_SendMailAccountDetails", resourceCulture);
            }
        }
        
        public static string EmailSettingsView_SendTestEmail {
            get {
                return ResourceManager.GetString("EmailSettingsView_SendTestEmail", resourceCulture);
            }
        }
        
        public static string EmailSettingsView_ServerauthenticationTtype {
            get {
                return ResourceManager.GetString("EmailSettingsView_ServerauthenticationTtype", resourceCulture);
            }
        }
        
        public static string EmailSettingsView_UseSSL {
            get {
                return ResourceManager.GetString("EmailSettingsView_UseSSL", resourceCulture);
            }
        }
        
        public static string EmailSettingsView_webBasedServers {
            get {
                return ResourceManager.GetString("EmailSettingsView_webBasedServers", resourceCulture);
            }
        }
        
        public static string EmailSettingsView_WhereDoIFindEmailSettings {
            get {
                return ResourceManager.GetString("EmailSettingsView_WhereDoIFindEmailSettings", resourceCulture);
            }
        }
        
        public static string EmailSettingsViewModel_SendMailDescription {
            get {
                return ResourceManager.GetString("EmailSettingsViewModel_SendMailDescription", resourceCulture);
            }
        }
        
        public static string EnergySaver {
            get {
                return ResourceManager.GetString("EnergySaver", resourceCulture);
            }
        }
        
        public static string EnergySaver_SetupDetailsView_DAY {
            get {
                return ResourceManager.GetString("EnergySaver_SetupDetailsView_DAY", resourceCulture);
            }
        }
        
        public static string EnergySaver_SetupDetailsView_SLEEP {
            get {
                return ResourceManager.GetString("EnergySaver_SetupDetailsView_SLEEP", resourceCulture);
            }
        }
        
        public static string EnergySaver_SetupDetailsView_WAKE {
            get {
                return ResourceManager.GetString("EnergySaver_SetupDetailsView_WAKE", resourceCulture);
            }
        }
        
        public static string Entertainment {
            get {
                return ResourceManager.GetString("Entertainment", resourceCulture);
            }
        }
        
        public static string Every_hour {
            get {
                return ResourceManager.GetString("Every_hour", resourceCulture);
            }
        }
        
        public static string Every_Minutes {
            get {
                return ResourceManager.GetString("Every_Minutes", resourceCulture);
            }
        }
        
        public static string Every_x_Days {
            get {
                return ResourceManager.GetString("Every_x_Days", resourceCulture);
            }
        }
        
        public static string Every_x_Hours {
            get {
                return ResourceManager.GetString("Every_x_Hours", resourceCulture);
            }
        }
        
        public static string EXCEPTIONS {
            get {
                return ResourceManager.GetString("EXCEPTIONS", resourceCulture);
            }
        }
        
        public static string Exercisewatch {
            get {
                return ResourceManager.GetString("Exercisewatch", resourceCulture);
            }
        }
        
        public static string ExternalHardDrive {
            get {
                return ResourceManager.GetString("ExternalHardDrive", resourceCulture);
            }
        }
        
        public static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        public static string File_History {
            get {
                return ResourceManager.GetString("File_History", resourceCulture);
            }
        }
        
        public static string FileHistoryDescription {
            get {
                return ResourceManager.GetString("FileHistoryDescription", resourceCulture);
            }
        }
        
        public static string Finish {
            get {
                return ResourceManager.GetString("Finish", resourceCulture);
            }
        }
        
        public static string Frequency {
            get {
                return ResourceManager.GetString("Frequency", resourceCulture);
            }
        }
        
        public static string Friday_day {
            get {
                return ResourceManager.GetString("Friday_day", resourceCulture);
            }
        }
        
        public static string GamingController {
            get {
                return ResourceManager.GetString("GamingController", resourceCulture);
            }
        }
        
        public static string GridNavigationControl_Prev_Button {
            get {
                return ResourceManager.GetString("GridNavigationControl_Prev_Button", resourceCulture);
            }
        }
        
        public static string HealthCenterViewModel_Delete_Cookies {
            get {
                return ResourceManager.GetString("HealthCenterViewModel_Delete_Cookies", resourceCulture);
            }
        }
        
        public static string HealthCenterViewModel_Delete_Temporary_Internet_Files {
            get {
                return ResourceManager.GetString("HealthCenterViewModel_Delete_Temporary_Internet_Files", resourceCulture);
            }
        }
        
        public static string HealthCenterViewModel_Disk_Defragmentation {
            get {
                return ResourceManager.GetString("HealthCenterViewModel_Disk_Defragmentation", resourceCulture);
            }
        }
        
        public static string HealthCenterViewModel_Windows_Maintenance {
            get {
                return ResourceManager.GetString("HealthCenterViewModel_Windows_Maintenance", resourceCulture);
            }
        }
        
        public static string HealthCenterViewModel_Windows_Maintenance_Help {
            get {
                return ResourceManager.GetString("HealthCenterViewModel_Windows_Maintenance_Help", resourceCulture);
            }
        }
        
        public static string HealthCenterViewModel_Windows_Update {
            get {
                return ResourceManager.GetString("HealthCenterViewModel_Windows_Update", resourceCulture);
            }
        }
        
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        public static string HelpDetailsView_Intel_Small_Business_Community {
            get {
                return ResourceManager.GetString("HelpDetailsView_Intel_Small_Business_Community", resourceCulture);
            }
        }
        
        public static string HelpDetailsViewModel__learnHowTo {
            get {
                return ResourceManager.GetString("HelpDetailsViewModel__learnHowTo", resourceCulture);
            }
        }
        
        public static string HelpDetailsViewModel_BrowseCaseStudies {
            get {
                return ResourceManager.GetString("HelpDetailsViewModel_BrowseCaseStudies", resourceCulture);
            }
        }
        
        public static string HelpDetailsViewModel_ContactDetailsTitleString_CONTACT_US {
            get {
                return ResourceManager.GetString("HelpDetailsViewModel_ContactDetailsTitleString_CONTACT_US", resourceCulture);
            }
        }
        
        public static string HelpDetailsViewModel_SBASupport {
            get {
                return ResourceManager.GetString("HelpDetailsViewModel_SBASupport", resourceCulture);
            }
        }
        
        public static string HelpDetailsViewModel_Visit_the_Intel {
            get {
                return ResourceManager.GetString("HelpDetailsViewModel_Visit_the_Intel", resourceCulture);
            }
        }
        
        public static string IDontWantAutoUpadte {
            get {
                return ResourceManager.GetString("IDontWantAutoUpadte", resourceCulture);
            }
        }
        
        public static string Ignore {
            get {
                return ResourceManager.GetString("Ignore", resourceCulture);
            }
        }
        
        public static string Ignore_All {
            get {
                return ResourceManager.GetString("Ignore_All", resourceCulture);
            }
        }
        
        public static string ImportExportSettingsView_Browse {
            get {
                return ResourceManager.GetString("ImportExportSettingsView_Browse", resourceCulture);
            }
        }
        
        public static string ImportExportSettingsView_ConfigureanotherPC {
            get {
                return ResourceManager.GetString("ImportExportSettingsView_ConfigureanotherPC", resourceCulture);
            }
        }
        
        public static string ImportExportSettingsView_Export {
            get {
                return ResourceManager.GetString("ImportExportSettingsView_Export", resourceCulture);
            }
        }
        
        public static string ImportExportSettingsView_ExportSettings {
            get {
                return ResourceManager.GetString("ImportExportSettingsView_ExportSettings", resourceCulture);
            }
        }
        
        public static string ImportExportSettingsView_ImportSettings {
            get {
                return ResourceManager.GetString("ImportExportSettingsView_ImportSettings", resourceCulture);
            }
        }
        
        public static string ImportExportSettingsView_RestorDefaults {
            get {
                return ResourceManager.GetString("ImportExportSettingsView_RestorDefaults", resourceCulture);
            }
        }
        
        public static string ImportExportSettingsViewModel_importSettingsDescription_ {
            get {
                return ResourceManager.GetString("ImportExportSettingsViewModel_importSettingsDescription_", resourceCulture);
            }
        }
        
        public static string Incomplete {
            get {
                return ResourceManager.GetString("Incomplete", resourceCulture);
            }
        }
        
        public static string Install {
            get {
                return ResourceManager.GetString("Install", resourceCulture);
            }
        }
        
        public static string InstallError {
            get {
                return ResourceManager.GetString("InstallError", resourceCulture);
            }
        }
        
        public static string IntelContactInfo_CompanyName {
            get {
                return ResourceManager.GetString("IntelContactInfo_CompanyName", resourceCulture);
            }
        }
        
        public static string IntelContactInfo_Email {
            get {
                return ResourceManager.GetString("IntelContactInfo_Email", resourceCulture);
            }
        }
        
        public static string IntelContactInfo_Website {
            get {
                return ResourceManager.GetString("IntelContactInfo_Website", resourceCulture);
            }
        }
        
        public static string InternalError {
            get {
                return ResourceManager.GetString("InternalError", resourceCulture);
            }
        }
        
        public static string LAST {
            get {
                return ResourceManager.GetString("LAST", resourceCulture);
            }
        }
        
        public static string LearnMore {
            get {
                return ResourceManager.GetString("LearnMore", resourceCulture);
            }
        }
        
        public static string LoginDetailsView_Forgot_your_password {
            get {
                return ResourceManager.GetString("LoginDetailsView_Forgot_your_password", resourceCulture);
            }
        }
        
        public static string LoginDetailsViewModel_EnterSBAPassword {
            get {
                return ResourceManager.GetString("LoginDetailsViewModel_EnterSBAPassword", resourceCulture);
            }
        }
        
        public static string LoginDetailsViewModel_OkCommand_InvalidPassword {
            get {
                return ResourceManager.GetString("LoginDetailsViewModel_OkCommand_InvalidPassword", resourceCulture);
            }
        }
        
        public static string LoginDetailsViewModel_PasswordPromptText_EnterYourAdminPassword {
            get {
                return ResourceManager.GetString("LoginDetailsViewModel_PasswordPromptText_EnterYourAdminPassword", resourceCulture);
            }
        }
        
        public static string LoginViewModel_Title_Login {
            get {
                return ResourceManager.GetString("LoginViewModel_Title_Login", resourceCulture);
            }
        }
        
        public static string MainViewModel_Login {
            get {
                return ResourceManager.GetString("MainViewModel_Login", resourceCulture);
            }
        }
        
        public static string MainViewModel_Logout {
            get {
                return ResourceManager.GetString("MainViewModel_Logout", resourceCulture);
            }
        }
        
        public static string MainViewModel_windowDescription {
            get {
                return ResourceManager.GetString("MainViewModel_windowDescription", resourceCulture);
            }
        }
        
        public static string MainWindow_About {
            get {
                return ResourceManager.GetString("MainWindow_About", resourceCulture);
            }
        }
        
        public static string MainWindow_AchieveMoreWithYourSystem {
            get {
                return ResourceManager.GetString("MainWindow_AchieveMoreWithYourSystem", resourceCulture);
            }
        }
        
        public static string MainWindow_AlertCenter {
            get {
                return ResourceManager.GetString("MainWindow_AlertCenter", resourceCulture);
            }
        }
        
        public static string MainWindow_Contact {
            get {
                return ResourceManager.GetString("MainWindow_Contact", resourceCulture);
            }
        }
        
        public static string MainWindow_DownloadMoreApps {
            get {
                return ResourceManager.GetString("MainWindow_DownloadMoreApps", resourceCulture);
            }
        }
        
        public static string MainWindow_FindMoreTtools {
            get {
                return ResourceManager.GetString("MainWindow_FindMoreTtools", resourceCulture);
            }
        }
        
        public static string MainWindow_Home {
            get {
                return ResourceManager.GetString("MainWindow_Home", resourceCulture);
            }
        }
        
        public static string MainWindow_Rotate {
            get {
                return ResourceManager.GetString("MainWindow_Rotate", resourceCulture);
            }
        }
        
        public static string MainWindow_Settings {
            get {
                return ResourceManager.GetString("MainWindow_Settings", resourceCulture);
            }
        }
        
        public static string MainWindow_View {
            get {
                return ResourceManager.GetString("MainWindow_View", resourceCulture);
            }
        }
        
        public static string Microphone {
            get {
                return ResourceManager.GetString("Microphone", resourceCulture);
            }
        }
        
        public static string Misconfigured {
            get {
                return ResourceManager.GetString("Misconfigured", resourceCulture);
            }
        }
        
        public static string Missed {
            get {
                return ResourceManager.GetString("Missed", resourceCulture);
            }
        }
        
        public static string Monday_day {
            get {
                return ResourceManager.GetString("Monday_day", resourceCulture);
            }
        }
        
        public static string MONITORING {
            get {
                return ResourceManager.GetString("MONITORING", resourceCulture);
            }
        }
        
        public static string MONITORING_ {
            get {
                return ResourceManager.GetString("MONITORING_", resourceCulture);
            }
        }
        
        public static string Never {
            get {
                return ResourceManager.GetString("Never", resourceCulture);
            }
        }
        
        public static string NEXT {
            get {
                return ResourceManager.GetString("NEXT", resourceCulture);
            }
        }
        
        public static string Next_Button {
            get {
                return ResourceManager.GetString("Next_Button", resourceCulture);
            }
        }
        
        public static string NO {
            get {
                return ResourceManager.GetString("NO", resourceCulture);
            }
        }
        
        public static string NoAdminRight {
            get {
                return ResourceManager.GetString("NoAdminRight", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string Not_Scheduled {
            get {
                return ResourceManager.GetString("Not_Scheduled", resourceCulture);
            }
        }
        
        public static string NotificationIconCheckForUpdate {
            get {
                return ResourceManager.GetString("NotificationIconCheckForUpdate", resourceCulture);
            }
        }
        
        public static string NotificationIconExit {
            get {
                return ResourceManager.GetString("NotificationIconExit", resourceCulture);
            }
        }
        
        public static string NotificationIconOpenApplication {
            get {
                return ResourceManager.GetString("NotificationIconOpenApplication", resourceCulture);
            }
        }
        
        public static string OFF {
            get {
                return ResourceManager.GetString("OFF", resourceCulture);
            }
        }
        
        public static string OfficeDevice {
            get {
                return ResourceManager.GetString("OfficeDevice", resourceCulture);
            }
        }
        
        public static string OfficeDevices {
            get {
                return ResourceManager.GetString("OfficeDevices", resourceCulture);
            }
        }
        
        public static string OfficeDevicesDescription {
            get {
                return ResourceManager.GetString("OfficeDevicesDescription", resourceCulture);
            }
        }
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string ON {
            get {
                return ResourceManager.GetString("ON", resourceCulture);
            }
        }
        
        public static string OtherDevice {
            get {
                return ResourceManager.GetString("OtherDevice", resourceCulture);
            }
        }
        
        public static string OtherDevices {
            get {
                return ResourceManager.GetString("OtherDevices", resourceCulture);
            }
        }
        
        public static string PasswordCreationDetailsView_CreateNewPassword {
            get {
                return ResourceManager.GetString("PasswordCreationDetailsView_CreateNewPassword", resourceCulture);
            }
        }
        
        public static string PasswordCreationDetailsView_UseMyAdminPassword {
            get {
                return ResourceManager.GetString("PasswordCreationDetailsView_UseMyAdminPassword", resourceCulture);
            }
        }
        
        public static string PasswordCreationDetailsViewModel_PasswordCreationDescription {
            get {
                return ResourceManager.GetString("PasswordCreationDetailsViewModel_PasswordCreationDescription", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_AnswerToQuestion1 {
            get {
                return ResourceManager.GetString("PasswordProtectionView_AnswerToQuestion1", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_AnswerToQuestion2 {
            get {
                return ResourceManager.GetString("PasswordProtectionView_AnswerToQuestion2", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_AnswerToQuestion3 {
            get {
                return ResourceManager.GetString("PasswordProtectionView_AnswerToQuestion3", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_Caps_Lock_on {
            get {
                return ResourceManager.GetString("PasswordProtectionView_Caps_Lock_on", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_CreatePassword {
            get {
                return ResourceManager.GetString("PasswordProtectionView_CreatePassword", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_CreateSecurityQuestion {
            get {
                return ResourceManager.GetString("PasswordProtectionView_CreateSecurityQuestion", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_DataBackupAndRestore {
            get {
                return ResourceManager.GetString("PasswordProtectionView_DataBackupAndRestore", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_DisabledUpdateNote {
            get {
                return ResourceManager.GetString("PasswordProtectionView_DisabledUpdateNote", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_EnterCurrentPassword {
            get {
                return ResourceManager.GetString("PasswordProtectionView_EnterCurrentPassword", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_EnterNewPassword {
            get {
                return ResourceManager.GetString("PasswordProtectionView_EnterNewPassword", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_ForgetYourPasswordSecurityQuestionChoice {
            get {
                return ResourceManager.GetString("PasswordProtectionView_ForgetYourPasswordSecurityQuestionChoice", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_HowDoICreateSecurePassword {
            get {
                return ResourceManager.GetString("PasswordProtectionView_HowDoICreateSecurePassword", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_InvalidPassword {
            get {
                return ResourceManager.GetString("PasswordProtectionView_InvalidPassword", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_PasswordDoNotMatch {
            get {
                return ResourceManager.GetString("PasswordProtectionView_PasswordDoNotMatch", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_PasswordIsTooLong {
            get {
                return ResourceManager.GetString("PasswordProtectionView_PasswordIsTooLong", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_PasswordProtectedApplications {
            get {
                return ResourceManager.GetString("PasswordProtectionView_PasswordProtectedApplications", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_RemediationAnswerRequired {
            get {
                return ResourceManager.GetString("PasswordProtectionView_RemediationAnswerRequired", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_RemediationQuestionRequired {
            get {
                return ResourceManager.GetString("PasswordProtectionView_RemediationQuestionRequired", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_SecurityQuestion1 {
            get {
                return ResourceManager.GetString("PasswordProtectionView_SecurityQuestion1", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_SecurityQuestion2 {
            get {
                return ResourceManager.GetString("PasswordProtectionView_SecurityQuestion2", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_SecurityQuestion3 {
            get {
                return ResourceManager.GetString("PasswordProtectionView_SecurityQuestion3", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_Strong {
            get {
                return ResourceManager.GetString("PasswordProtectionView_Strong", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_TypePasswordConfirm {
            get {
                return ResourceManager.GetString("PasswordProtectionView_TypePasswordConfirm", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_USBBlocker {
            get {
                return ResourceManager.GetString("PasswordProtectionView_USBBlocker", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_Weak {
            get {
                return ResourceManager.GetString("PasswordProtectionView_Weak", resourceCulture);
            }
        }
        
        public static string PasswordProtectionView_YourPasswordSecurity {
            get {
                return ResourceManager.GetString("PasswordProtectionView_YourPasswordSecurity", resourceCulture);
            }
        }
        
        public static string PasswordProtectionViewApplications_password_protected {
            get {
                return ResourceManager.GetString("PasswordProtectionViewApplications_password_protected", resourceCulture);
            }
        }
        
        public static string PasswordProtectionViewModel_CreatePasswordDescription {
            get {
                return ResourceManager.GetString("PasswordProtectionViewModel_CreatePasswordDescription", resourceCulture);
            }
        }
        
        public static string PasswordProtectionViewModel_WarningEmptyPassword {
            get {
                return ResourceManager.GetString("PasswordProtectionViewModel_WarningEmptyPassword", resourceCulture);
            }
        }
        
        public static string PasswordRecoveryDetailsView_AskedToCreateNewPassword {
            get {
                return ResourceManager.GetString("PasswordRecoveryDetailsView_AskedToCreateNewPassword", resourceCulture);
            }
        }
        
        public static string PasswordRecoveryDetailsView_InvalidAnswer {
            get {
                return ResourceManager.GetString("PasswordRecoveryDetailsView_InvalidAnswer", resourceCulture);
            }
        }
        
        public static string PasswordRecoveryDetailsView_SecurityQuestion {
            get {
                return ResourceManager.GetString("PasswordRecoveryDetailsView_SecurityQuestion", resourceCulture);
            }
        }
        
        public static string PasswordRecoveryDetailsView_Title {
            get {
                return ResourceManager.GetString("PasswordRecoveryDetailsView_Title", resourceCulture);
            }
        }
        
        public static string PcHealthCorruptedStatusString {
            get {
                return ResourceManager.GetString("PcHealthCorruptedStatusString", resourceCulture);
            }
        }
        
        public static string PDADevice {
            get {
                return ResourceManager.GetString("PDADevice", resourceCulture);
            }
        }
        
        public static string Printer {
            get {
                return ResourceManager.GetString("Printer", resourceCulture);
            }
        }
        
        public static string Projector {
            get {
                return ResourceManager.GetString("Projector", resourceCulture);
            }
        }
        
        public static string Repair {
            get {
                return ResourceManager.GetString("Repair", resourceCulture);
            }
        }
        
        public static string RequestTimeout {
            get {
                return ResourceManager.GetString("RequestTimeout", resourceCulture);
            }
        }
        
        public static string RestoreDefaults {
            get {
                return ResourceManager.GetString("RestoreDefaults", resourceCulture);
            }
        }
        
        public static string Retry_All {
            get {
                return ResourceManager.GetString("Retry_All", resourceCulture);
            }
        }
        
        public static string Running {
            get {
                return ResourceManager.GetString("Running", resourceCulture);
            }
        }
        
        public static string SafeModeNotInstalled {
            get {
                return ResourceManager.GetString("SafeModeNotInstalled", resourceCulture);
            }
        }
        
        public static string Saturday_day {
            get {
                return ResourceManager.GetString("Saturday_day", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SbaIsvInstallationAgreement {
            get {
                return ResourceManager.GetString("SbaIsvInstallationAgreement", resourceCulture);
            }
        }
        
        public static string Scanner {
            get {
                return ResourceManager.GetString("Scanner", resourceCulture);
            }
        }
        
        public static string ScenarioSelectionView_OutsideTheOffice {
            get {
                return ResourceManager.GetString("ScenarioSelectionView_OutsideTheOffice", resourceCulture);
            }
        }
        
        public static string SecurityQMustBeAnswered {
            get {
                return ResourceManager.GetString("SecurityQMustBeAnswered", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText01 {
            get {
                return ResourceManager.GetString("SecurityQuestionText01", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText02 {
            get {
                return ResourceManager.GetString("SecurityQuestionText02", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText03 {
            get {
                return ResourceManager.GetString("SecurityQuestionText03", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText04 {
            get {
                return ResourceManager.GetString("SecurityQuestionText04", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText05 {
            get {
                return ResourceManager.GetString("SecurityQuestionText05", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText06 {
            get {
                return ResourceManager.GetString("SecurityQuestionText06", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText07 {
            get {
                return ResourceManager.GetString("SecurityQuestionText07", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText08 {
            get {
                return ResourceManager.GetString("SecurityQuestionText08", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText09 {
            get {
                return ResourceManager.GetString("SecurityQuestionText09", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText10 {
            get {
                return ResourceManager.GetString("SecurityQuestionText10", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText11 {
            get {
                return ResourceManager.GetString("SecurityQuestionText11", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText12 {
            get {
                return ResourceManager.GetString("SecurityQuestionText12", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText13 {
            get {
                return ResourceManager.GetString("SecurityQuestionText13", resourceCulture);
            }
        }
        
        public static string SecurityQuestionText14 {
            get {
                return ResourceManager.GetString("SecurityQuestionText14", resourceCulture);
            }
        }
        
        public static string ServiceInternalError {
            get {
                return ResourceManager.GetString("ServiceInternalError", resourceCulture);
            }
        }
        
        public static string ServiceProxyLoadError {
            get {
                return ResourceManager.GetString("ServiceProxyLoadError", resourceCulture);
            }
        }
        
        public static string ServiceRequestError {
            get {
                return ResourceManager.GetString("ServiceRequestError", resourceCulture);
            }
        }
        
        public static string SETUP {
            get {
                return ResourceManager.GetString("SETUP", resourceCulture);
            }
        }
        
        public static string SETUP_ {
            get {
                return ResourceManager.GetString("SETUP_", resourceCulture);
            }
        }
        
        public static string SetupAlertsInfoText {
            get {
                return ResourceManager.GetString("SetupAlertsInfoText", resourceCulture);
            }
        }
        
        public static string SetupCompleteViewModel_Powered_by_Intel_Small_Business {
            get {
                return ResourceManager.GetString("SetupCompleteViewModel_Powered_by_Intel_Small_Business", resourceCulture);
            }
        }
        
        public static string SetupDetailsView_Alerts {
            get {
                return ResourceManager.GetString("SetupDetailsView_Alerts", resourceCulture);
            }
        }
        
        public static string SetupDetailsView_Devices {
            get {
                return ResourceManager.GetString("SetupDetailsView_Devices", resourceCulture);
            }
        }
        
        public static string SetupDetailsView_Energy_Saver_Schedule {
            get {
                return ResourceManager.GetString("SetupDetailsView_Energy_Saver_Schedule", resourceCulture);
            }
        }
        
        public static string SetupDetailsView_Exceptions {
            get {
                return ResourceManager.GetString("SetupDetailsView_Exceptions", resourceCulture);
            }
        }
        
        public static string SetupDetailsView_Monitoring {
            get {
                return ResourceManager.GetString("SetupDetailsView_Monitoring", resourceCulture);
            }
        }
        
        public static string SetupDetailsView_Schedule {
            get {
                return ResourceManager.GetString("SetupDetailsView_Schedule", resourceCulture);
            }
        }
        
        public static string SetupViewModel_blockAtachedDevice {
            get {
                return ResourceManager.GetString("SetupViewModel_blockAtachedDevice", resourceCulture);
            }
        }
        
        public static string SetupViewModel_EnergySaver_Note {
            get {
                return ResourceManager.GetString("SetupViewModel_EnergySaver_Note", resourceCulture);
            }
        }
        
        public static string SetupViewModel_SetupAlertText_ {
            get {
                return ResourceManager.GetString("SetupViewModel_SetupAlertText_", resourceCulture);
            }
        }
        
        public static string SetupViewModel_SetupDeviceInfoText {
            get {
                return ResourceManager.GetString("SetupViewModel_SetupDeviceInfoText", resourceCulture);
            }
        }
        
        public static string SetupViewModel_SetupExceptionInfo {
            get {
                return ResourceManager.GetString("SetupViewModel_SetupExceptionInfo", resourceCulture);
            }
        }
        
        public static string SetupViewModel_SetupTasksText {
            get {
                return ResourceManager.GetString("SetupViewModel_SetupTasksText", resourceCulture);
            }
        }
        
        public static string SetupViewModelBase_SetupViewModelBase_SETUP {
            get {
                return ResourceManager.GetString("SetupViewModelBase_SetupViewModelBase_SETUP", resourceCulture);
            }
        }
        
        public static string ShowDownloadInProgress {
            get {
                return ResourceManager.GetString("ShowDownloadInProgress", resourceCulture);
            }
        }
        
        public static string ShowDownloadSuccessful {
            get {
                return ResourceManager.GetString("ShowDownloadSuccessful", resourceCulture);
            }
        }
        
        public static string ShowProblemDuringDownload {
            get {
                return ResourceManager.GetString("ShowProblemDuringDownload", resourceCulture);
            }
        }
        
        public static string Software_Monitor {
            get {
                return ResourceManager.GetString("Software_Monitor", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor {
            get {
                return ResourceManager.GetString("SoftwareMonitor", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_FileHistory {
            get {
                return ResourceManager.GetString("SoftwareMonitor_FileHistory", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_KasperskyAntivirus {
            get {
                return ResourceManager.GetString("SoftwareMonitor_KasperskyAntivirus", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_KasperskyAntivirus2012 {
            get {
                return ResourceManager.GetString("SoftwareMonitor_KasperskyAntivirus2012", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_KingsoftAntivirus {
            get {
                return ResourceManager.GetString("SoftwareMonitor_KingsoftAntivirus", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_McAfeeInternetSecurityMcShield {
            get {
                return ResourceManager.GetString("SoftwareMonitor_McAfeeInternetSecurityMcShield", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_McAfeeInternetSecurityMcSvhost {
            get {
                return ResourceManager.GetString("SoftwareMonitor_McAfeeInternetSecurityMcSvhost", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_McAfeeSaasEndpoint {
            get {
                return ResourceManager.GetString("SoftwareMonitor_McAfeeSaasEndpoint", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_McAfeeSecurity {
            get {
                return ResourceManager.GetString("SoftwareMonitor_McAfeeSecurity", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_McAfeeVirusScanPlusMcShield {
            get {
                return ResourceManager.GetString("SoftwareMonitor_McAfeeVirusScanPlusMcShield", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_McAfeeVirusScanPlusMcSvhost {
            get {
                return ResourceManager.GetString("SoftwareMonitor_McAfeeVirusScanPlusMcSvhost", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_MsSecurityEssentials {
            get {
                return ResourceManager.GetString("SoftwareMonitor_MsSecurityEssentials", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_NortonInternetSecurity {
            get {
                return ResourceManager.GetString("SoftwareMonitor_NortonInternetSecurity", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_SymantecNorton360 {
            get {
                return ResourceManager.GetString("SoftwareMonitor_SymantecNorton360", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_TrendMicroTitanium {
            get {
                return ResourceManager.GetString("SoftwareMonitor_TrendMicroTitanium", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_TrendSecurity {
            get {
                return ResourceManager.GetString("SoftwareMonitor_TrendSecurity", resourceCulture);
            }
        }
        
        public static string SoftwareMonitor_WindowsDefender {
            get {
                return ResourceManager.GetString("SoftwareMonitor_WindowsDefender", resourceCulture);
            }
        }
        
        public static string SoftwareMonitorTaskViewModel_StatusString_Ignored {
            get {
                return ResourceManager.GetString("SoftwareMonitorTaskViewModel_StatusString_Ignored", resourceCulture);
            }
        }
        
        public static string SoftwareMonitorView_ChooseApplicationsToMonitor {
            get {
                return ResourceManager.GetString("SoftwareMonitorView_ChooseApplicationsToMonitor", resourceCulture);
            }
        }
        
        public static string SoftwareMonitorView_MONITOR {
            get {
                return ResourceManager.GetString("SoftwareMonitorView_MONITOR", resourceCulture);
            }
        }
        
        public static string SoftwareMonitorView_NO {
            get {
                return ResourceManager.GetString("SoftwareMonitorView_NO", resourceCulture);
            }
        }
        
        public static string SoftwareMonitorView_SOFTWARE {
            get {
                return ResourceManager.GetString("SoftwareMonitorView_SOFTWARE", resourceCulture);
            }
        }
        
        public static string SoftwareMonitorView_YES {
            get {
                return ResourceManager.GetString("SoftwareMonitorView_YES", resourceCulture);
            }
        }
        
        public static string SoftwareUpdate {
            get {
                return ResourceManager.GetString("SoftwareUpdate", resourceCulture);
            }
        }
        
        public static string StatusViewModelBase_EditSettings {
            get {
                return ResourceManager.GetString("StatusViewModelBase_EditSettings", resourceCulture);
            }
        }
        
        public static string StatusViewModelBase_Setup {
            get {
                return ResourceManager.GetString("StatusViewModelBase_Setup", resourceCulture);
            }
        }
        
        public static string StorageDevice {
            get {
                return ResourceManager.GetString("StorageDevice", resourceCulture);
            }
        }
        
        public static string StorageDevices {
            get {
                return ResourceManager.GetString("StorageDevices", resourceCulture);
            }
        }
        
        public static string Successful {
            get {
                return ResourceManager.GetString("Successful", resourceCulture);
            }
        }
        
        public static string SummaryViewModel__LaunchWiDi {
            get {
                return ResourceManager.GetString("SummaryViewModel__LaunchWiDi", resourceCulture);
            }
        }
        
        public static string SummaryViewModel_ChangeDevRegState_ {
            get {
                return ResourceManager.GetString("SummaryViewModel_ChangeDevRegState_", resourceCulture);
            }
        }
        
        public static string SummaryViewModel_EditSettings {
            get {
                return ResourceManager.GetString("SummaryViewModel_EditSettings", resourceCulture);
            }
        }
        
        public static string SummaryViewModel_Energy_Launch_Windows_Restore {
            get {
                return ResourceManager.GetString("SummaryViewModel_Energy_Launch_Windows_Restore", resourceCulture);
            }
        }
        
        public static string SummaryViewModel_Energy_Log {
            get {
                return ResourceManager.GetString("SummaryViewModel_Energy_Log", resourceCulture);
            }
        }
        
        public static string SummaryViewModel_Energyl_Restore_Files {
            get {
                return ResourceManager.GetString("SummaryViewModel_Energyl_Restore_Files", resourceCulture);
            }
        }
        
        public static string SummaryViewModel_Launch_Microsoft_Backup {
            get {
                return ResourceManager.GetString("SummaryViewModel_Launch_Microsoft_Backup", resourceCulture);
            }
        }
        
        public static string SummaryViewModel_SummaryViewModel_Launch {
            get {
                return ResourceManager.GetString("SummaryViewModel_SummaryViewModel_Launch", resourceCulture);
            }
        }
        
        public static string Sunday_day {
            get {
                return ResourceManager.GetString("Sunday_day", resourceCulture);
            }
        }
        
        public static string SuspendNotSupported {
            get {
                return ResourceManager.GetString("SuspendNotSupported", resourceCulture);
            }
        }
        
        public static string swiNFOtEXT {
            get {
                return ResourceManager.GetString("swiNFOtEXT", resourceCulture);
            }
        }
        
        public static string Tablet {
            get {
                return ResourceManager.GetString("Tablet", resourceCulture);
            }
        }
        
        public static string TangoCreekTermsAndConditionsDetailsView_I_want_my_software_to_notify_me_when_updates_are_available {
            get {
                return ResourceManager.GetString("TangoCreekTermsAndConditionsDetailsView_I_want_my_software_to_notify_me_when_updates_are_" +
                        "available", resourceCulture);
            }
        }
        
        public static string TangoCreekTermsAndConditionsDetailsView_UPDATE_CONSENT_AGREEMENT {
            get {
                return ResourceManager.GetString("TangoCreekTermsAndConditionsDetailsView_UPDATE_CONSENT_AGREEMENT", resourceCulture);
            }
        }
        
        public static string TangoCreekTermsAndConditionsViewModel_Update_Consent_Agreement {
            get {
                return ResourceManager.GetString("TangoCreekTermsAndConditionsViewModel_Update_Consent_Agreement", resourceCulture);
            }
        }
        
        public static string TaskListView_ALLOWED {
            get {
                return ResourceManager.GetString("TaskListView_ALLOWED", resourceCulture);
            }
        }
        
        public static string TaskListView_DAY {
            get {
                return ResourceManager.GetString("TaskListView_DAY", resourceCulture);
            }
        }
        
        public static string TaskListView_SLEEP {
            get {
                return ResourceManager.GetString("TaskListView_SLEEP", resourceCulture);
            }
        }
        
        public static string TaskListView_SOFTWARE {
            get {
                return ResourceManager.GetString("TaskListView_SOFTWARE", resourceCulture);
            }
        }
        
        public static string TaskListView_STATUS {
            get {
                return ResourceManager.GetString("TaskListView_STATUS", resourceCulture);
            }
        }
        
        public static string TaskListView_STATUS1 {
            get {
                return ResourceManager.GetString("TaskListView_STATUS1", resourceCulture);
            }
        }
        
        public static string TaskListView_USB_DEVICE_CATEGORY {
            get {
                return ResourceManager.GetString("TaskListView_USB_DEVICE_CATEGORY", resourceCulture);
            }
        }
        
        public static string TaskListView_WAKE {
            get {
                return ResourceManager.GetString("TaskListView_WAKE", resourceCulture);
            }
        }
        
        public static string Tasks {
            get {
                return ResourceManager.GetString("Tasks", resourceCulture);
            }
        }
        
        public static string TASKS_ {
            get {
                return ResourceManager.GetString("TASKS_", resourceCulture);
            }
        }
        
        public static string TasksView_AppliesONLYtoWeeklytasks {
            get {
                return ResourceManager.GetString("TasksView_AppliesONLYtoWeeklytasks", resourceCulture);
            }
        }
        
        public static string TasksView_Health_Center__OR_ {
            get {
                return ResourceManager.GetString("TasksView_Health_Center__OR_", resourceCulture);
            }
        }
        
        public static string TasksView_Health_Center_Check_tasks_to_run {
            get {
                return ResourceManager.GetString("TasksView_Health_Center_Check_tasks_to_run", resourceCulture);
            }
        }
        
        public static string TasksView_Health_Center_RUN_DAILY {
            get {
                return ResourceManager.GetString("TasksView_Health_Center_RUN_DAILY", resourceCulture);
            }
        }
        
        public static string TasksView_Health_Center_RUN_WEEKLY {
            get {
                return ResourceManager.GetString("TasksView_Health_Center_RUN_WEEKLY", resourceCulture);
            }
        }
        
        public static string TasksView_HealthCenter__Applies_to_ALL_tasks_ {
            get {
                return ResourceManager.GetString("TasksView_HealthCenter__Applies_to_ALL_tasks_", resourceCulture);
            }
        }
        
        public static string TermsAndConditionsDetailsView__Would_you_like_automatic_update {
            get {
                return ResourceManager.GetString("TermsAndConditionsDetailsView__Would_you_like_automatic_update", resourceCulture);
            }
        }
        
        public static string TermsAndConditionsDetailsView_I_accept_the_terms_in_the_License_Agreement {
            get {
                return ResourceManager.GetString("TermsAndConditionsDetailsView_I_accept_the_terms_in_the_License_Agreement", resourceCulture);
            }
        }
        
        public static string TermsAndConditionsViewModel_License_Agreement {
            get {
                return ResourceManager.GetString("TermsAndConditionsViewModel_License_Agreement", resourceCulture);
            }
        }
        
        public static string ThumbDrive {
            get {
                return ResourceManager.GetString("ThumbDrive", resourceCulture);
            }
        }
        
        public static string Thursday_day {
            get {
                return ResourceManager.GetString("Thursday_day", resourceCulture);
            }
        }
        
        public static string TimeOfDay {
            get {
                return ResourceManager.GetString("TimeOfDay", resourceCulture);
            }
        }
        
        public static string Troubleshoot {
            get {
                return ResourceManager.GetString("Troubleshoot", resourceCulture);
            }
        }
        
        public static string Troubleshoot_Center {
            get {
                return ResourceManager.GetString("Troubleshoot_Center", resourceCulture);
            }
        }
        
        public static string Tuesday_day {
            get {
                return ResourceManager.GetString("Tuesday_day", resourceCulture);
            }
        }
        
        public static string UnknownDevice {
            get {
                return ResourceManager.GetString("UnknownDevice", resourceCulture);
            }
        }
        
        public static string UnknownServiceOffering {
            get {
                return ResourceManager.GetString("UnknownServiceOffering", resourceCulture);
            }
        }
        
        public static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        public static string UpdateServiceBusy {
            get {
                return ResourceManager.GetString("UpdateServiceBusy", resourceCulture);
            }
        }
        
        public static string UpdateServiceNotInstalled {
            get {
                return ResourceManager.GetString("UpdateServiceNotInstalled", resourceCulture);
            }
        }
        
        public static string UpdateSettingsDescription {
            get {
                return ResourceManager.GetString("UpdateSettingsDescription", resourceCulture);
            }
        }
        
        public static string UpdateSettingsNewUpdateAvailable {
            get {
                return ResourceManager.GetString("UpdateSettingsNewUpdateAvailable", resourceCulture);
            }
        }
        
        public static string UpdateSettingsSoftwareUpToDate {
            get {
                return ResourceManager.GetString("UpdateSettingsSoftwareUpToDate", resourceCulture);
            }
        }
        
        public static string USB_Blocker {
            get {
                return ResourceManager.GetString("USB_Blocker", resourceCulture);
            }
        }
        
        public static string USBBlocker {
            get {
                return ResourceManager.GetString("USBBlocker", resourceCulture);
            }
        }
        
        public static string UsbBlockerConfiguration_AudioDevicesVideoDevices {
            get {
                return ResourceManager.GetString("UsbBlockerConfiguration_AudioDevicesVideoDevices", resourceCulture);
            }
        }
        
        public static string UsbBlockerConfiguration_DigitalCameraJoystick {
            get {
                return ResourceManager.GetString("UsbBlockerConfiguration_DigitalCameraJoystick", resourceCulture);
            }
        }
        
        public static string UsbBlockerConfiguration_MassStorageSmart_Card {
            get {
                return ResourceManager.GetString("UsbBlockerConfiguration_MassStorageSmart_Card", resourceCulture);
            }
        }
        
        public static string UsbBlockerConfiguration_UsbDeviceCategoriesPersonalHealthcar {
            get {
                return ResourceManager.GetString("UsbBlockerConfiguration_UsbDeviceCategoriesPersonalHealthcar", resourceCulture);
            }
        }
        
        public static string UsbDetectedDevicesViewModel_AudioVideoDevice {
            get {
                return ResourceManager.GetString("UsbDetectedDevicesViewModel_AudioVideoDevice", resourceCulture);
            }
        }
        
        public static string UsbDetectedDevicesViewModel_DeviceID {
            get {
                return ResourceManager.GetString("UsbDetectedDevicesViewModel_DeviceID", resourceCulture);
            }
        }
        
        public static string UsbDeviceHelpViewModel_AllInOonePrinter {
            get {
                return ResourceManager.GetString("UsbDeviceHelpViewModel_AllInOonePrinter", resourceCulture);
            }
        }
        
        public static string USBSpeakers {
            get {
                return ResourceManager.GetString("USBSpeakers", resourceCulture);
            }
        }
        
        public static string VideoCamera {
            get {
                return ResourceManager.GetString("VideoCamera", resourceCulture);
            }
        }
        
        public static string VOIPHeadset {
            get {
                return ResourceManager.GetString("VOIPHeadset", resourceCulture);
            }
        }
        
        public static string Wednesday_day {
            get {
                return ResourceManager.GetString("Wednesday_day", resourceCulture);
            }
        }
        
        public static string Win32_IntelWiDiWidget_exe {
            get {
                return ResourceManager.GetString("Win32_IntelWiDiWidget_exe", resourceCulture);
            }
        }
        
        public static string Win64_IntelWiDiWidget_exe {
            get {
                return ResourceManager.GetString("Win64_IntelWiDiWidget_exe", resourceCulture);
            }
        }
        
        public static string WirelessStatusView_Learn_more_about_WiDi {
            get {
                return ResourceManager.GetString("WirelessStatusView_Learn_more_about_WiDi", resourceCulture);
            }
        }
        
        public static string WirelessStatusView_ShortDescription {
            get {
                return ResourceManager.GetString("WirelessStatusView_ShortDescription", resourceCulture);
            }
        }
        
        public static string YES {
            get {
                return ResourceManager.GetString("YES", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
