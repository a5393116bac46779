using System;
using Intel.SBA.Common.Contracts;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.Utils;
using SeverityLevel = Intel.SBA.ServiceManager.Common.SeverityLevel;

namespace Intel.SBA.Common
{
    /// <summary>
    /// This primarily holds subclasses from IApplication encapsulating application behavior.
    /// </summary>
    public interface IApplication : IUnconfigure
    {
        /// <summary>
        /// Executes application configuration.
        /// This will only be called if configuration successfully loaded.
        /// </summary>
        void Configure();

        /// <summary>
        /// Name of the application - must be unique!
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Guid that links to unique application.
        /// </summary>
        Guid ApplicationId { get; }

        /// <summary>
        /// Severity used when this application's messages are judged.
        /// </summary>
        SeverityLevel SeverityLevel { get; }

        void IgnoreMessage(string applicationId,
                           string applicationName,
                           int applicationSeverityLevel,
                           int eventId, 
                           int eventSeverityLevel,
                           string eventTitle,
                           string message,
                           string eventSubId,
                           bool ignore);

        /// <summary>
        /// Repair for one event; eventSubId tells apart several occurrences of the same event id.
        /// </summary>
        void Repair(MessagesId eventid, string eventSubId);

        void UnregisterIsvApplication(string appGuidPass);
    }
}
