namespace Intel.SBA.IsvSdk.Common
{
    using System.Security;

    /// <summary>
    /// Interface provides common description for all the supported ISV OEM functions 
    /// </summary>
    public interface IIsv
    {
        /// <summary>
        /// Implementations forward to the installed library, whose methods are found by name and
        /// argument types.
        /// </summary>
        ApplicationRegistrationInfo RegisterApplication(ApplicationRegistrationRequest request, string applicationName);
        void UnregisterApplication(SecureString isvToken, string guid);
        void AddMessage(SecureString isvToken, string guid, int eventId, MessageSeverityLevel eventSeverityLevel, string eventTitle, string message);
    }    
}
