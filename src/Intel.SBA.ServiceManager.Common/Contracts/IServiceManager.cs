using System;
using System.Collections.Generic;
using System.Security;
using Intel.SBA.IsvSdk.Common;
using Intel.SBA.Utils;


namespace Intel.SBA.ServiceManager.Common.Contracts
{
    /// <summary>
    ///     Service manager - interface definition.
    /// </summary>
    public interface IServiceManager
    {
        // Singleton service methods.


        /// <summary>
        ///     Gets a value indicating whether service is configured.
        /// </summary>
        /// <value>
        ///     Value indicating whether service is configured.
        /// </value>
        bool ServiceConfigured { get; }


        // Service.
        void ChangeServicePassword(SecureString newServicePassword,
            SecureString currentServicePassword);

        /// <summary>
        /// Enrolment takes the FW user password, the new service password and a remediation
        /// question and answer together, so password recovery is set up at the same time.
        /// </summary>
        void EnrollService(SecureString serviceFwUserPassword,
            SecureString servicePassword, String remediationQuestion,
            SecureString remediationAnswer,
            bool forceFwConfiguration);


        /// <summary>
        ///     Gets a value indicating whether FW configured.
        /// </summary>
        bool FwConfigured { get; }

        /// <summary>
        ///     Gets FW user password
        /// </summary>
        /// <param name="servicePassword"> Service password. </param>
        /// <returns> FW user password value. </returns>
        SecureString GetFwUserPassword(SecureString servicePassword);

        /// <summary>
        ///     Gets remediation question.
        /// </summary>
        /// <returns> Remediation question. </returns>
        string GetRemediationQuestion();

        /// <summary>
        ///     Determines if given service password matches hardened one.
        /// </summary>
        /// <param name="servicePassword"> Service password. </param>
        /// <returns> Value indication if password is hardened one. </returns>
        bool IsServicePasswordOK(SecureString servicePassword);

        /// <summary>
        ///     Resets remediation information.
        /// </summary>
        /// <param name="servicePassword"> Service password. </param>
        /// <param name="remediationQuestion"> Remediation question. </param>
        /// <param name="remediationAnswer"> Remediation password. </param>
        void ResetRemediationInfo(SecureString servicePassword, String remediationQuestion,
            SecureString remediationAnswer);

        /// <summary>
        ///     Resets service password.
        /// </summary>
        /// <param name="newServicePassword"> New service password. </param>
        /// <param name="remediationAnswer"> Remediation password. </param>
        void ResetServicePassword(SecureString newServicePassword,
            SecureString remediationAnswer);

        /// <summary>
        /// Checks the answer to the remediation question, which ResetServicePassword accepts in
        /// place of the current password.
        /// </summary>
        bool IsRemediationAnswerOk(SecureString remediationAnswer);
        /// <summary>
        /// Requires the current service password, so only someone who knows it can remove the
        /// configuration.
        /// </summary>
        void UnconfigureService(SecureString servicePassword);
        /// <summary>
        /// Each flag turns one check on; when the method returns false, the out parameter reports
        /// which check failed.
        /// </summary>
        bool TryValidateAccess(SecureString servicePassword,
            bool passwordRequired, bool adminRequired,
            bool serviceConfiguredRequired,
            out AccessViolationCause accessViolationCause);

        /// <summary>
        /// Takes a language tag naming the culture the service should switch to.
        /// </summary>
        void SwitchServiceCulture(string languageTag);

        /// <summary>
        /// Pairs each application Guid with its current severity level.
        /// </summary>
        IEnumerable<KeyValuePair<Guid, SeverityLevel>> ApplicationState();
        bool IsSbaMachine();
        /// <summary>
        /// Repair, like DeleteMessage, identifies an event by application id, event id and sub id;
        /// this method takes the whole SbaMessage instead.
        /// </summary>
        int IgnoreMessage(SbaMessage sbaMessage, Boolean ignore);
        int Repair(Guid appId, MessagesId eventid, string eventSubId);
        /// <summary>
        /// Returns a string, and UnregisterIsvApplication later takes a string argument, so that
        /// string identifies the registration.
        /// </summary>
        string RegisterIsvApplication(SecureString servicePassword, string registrationInformation);
        int UnregisterIsvApplication(string appGuidPass);
        string GetIsvApplicationName(string guid);
        void UpdateIsvAppSeverityStatus(string guid);
        IEnumerable<IsvTaskData> EnumerateIsvHealthTasks();
        IEnumerable<IsvSoftwareData> EnumerateIsvSwApplications();
        IEnumerable<IsvCarouselApplication> EnumerateIsvCarouselApplications();
    }
}
