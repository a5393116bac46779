using System;
using System.Collections.Generic;
using Intel.SBA.Utils;

namespace Intel.SBA.ServiceManager.Common.Contracts
{
    /// <summary>
    /// The AddMessage overloads differ in whether the application name is a MessagesId to be
    /// localised or a literal string, and in whether a sub id or repair action is attached. Event
    /// severity and application severity are always given separately.
    /// </summary>
    public interface IMessages
    {
        /// <summary>
        ///     Adds new message to collection.
        /// </summary>
        /// <param name="message"> SBA message. </param>
        void AddMessage(SbaMessage message);

        /// <summary>
        /// Adds new message to collection.
        /// </summary>
        /// <param name="applicationId">Application Id generating the message.</param>
        /// <param name="applicationName">Application name generating the message.</param>
        /// <param name="eventId">Event of the component.</param>
        /// <param name="messagesId">Messages Id to use for the localization of the message.</param>
        /// <param name="eventSeverityLevel">Severity of the event generating the message.</param>
        /// <param name="applicationSeverityLevel">Severity of the application generating the message.</param>
        /// <param name="args">arguments of the message according with the message template.</param>
        void AddMessage(Guid applicationId, MessagesId applicationName, MessagesId eventId,
            MessagesId messagesId,
            SeverityLevel eventSeverityLevel, SeverityLevel applicationSeverityLevel,
            params object[] args);

        /// <summary>
        /// Adds new message to collection.
        /// </summary>
        /// <param name="applicationId">Application Id generating the message.</param>
        /// <param name="applicationName">Application name generating the message.</param>
        /// <param name="eventId">Event of the component.</param>
        /// <param name="messagesId">Messages Id to use for the localization of the message.</param>
        /// <param name="eventSeverityLevel">Severity of the event generating the message.</param>
        /// <param name="applicationSeverityLevel">Severity of the application generating the message.</param>
        /// <param name="eventSubId">Event Sub id identify a specific instance of the event generating the messages.</param>
        /// <param name="args">arguments of the message according with the message template.</param>
        void AddMessageWithSubEvent(Guid applicationId, MessagesId applicationName, MessagesId eventId,
            MessagesId messagesId,
            SeverityLevel eventSeverityLevel, SeverityLevel applicationSeverityLevel, string eventSubId,
            params object[] args);

        /// <summary>
        /// Adds new message to collection.
        /// </summary>
        /// <param name="applicationId">Application Id generating the message.</param>
        /// <param name="applicationName">Application name generating the message.</param>
        /// <param name="eventId">Event of the component.</param>
        /// <param name="messagesId">Messages Id to use for the localization of the message.</param>
        /// <param name="eventSeverityLevel">Severity of the event generating the message.</param>
        /// <param name="applicationSeverityLevel">Severity of the application generating the message.</param>
        /// <param name="eventSubId">Event sub id for identify the event generating the message </param>
        /// <param name="repairAction">Repair action for the message.</param>
        /// <param name="args">arguments of the message according with the message template.</param>
        void AddMessageWithRepairOption(Guid applicationId, MessagesId applicationName,
            MessagesId eventId,
            MessagesId messagesId,
            SeverityLevel eventSeverityLevel, SeverityLevel applicationSeverityLevel,
            string eventSubId, MessagesId repairAction, params object[] args);

        /// <summary>
        /// Adds new message to collection.
        /// </summary>
        /// <param name="applicationId">Application Id generating the message.</param>
        /// <param name="applicationName">Application name generating the message.</param>
        /// <param name="eventId">Event of the component.</param>
        /// <param name="messagesId">Messages Id to use for the localization of the message.</param>
        /// <param name="eventSeverityLevel">Severity of the event generating the message.</param>
        /// <param name="applicationSeverityLevel">Severity of the application generating the message.</param>
        /// <param name="eventSubId">Event sub id for identify the event generating the message </param>
        /// <param name="repairAction">Repair action for the message.</param>
        /// <param name="args">arguments of the message according with the message template.</param>
        void AddMessageWithRepairOption(Guid applicationId, string applicationName,
            MessagesId eventId,
            MessagesId messagesId,
            SeverityLevel eventSeverityLevel, SeverityLevel applicationSeverityLevel,
            string eventSubId, MessagesId repairAction, params object[] args);

        /// <summary>
        /// Adds new message to collection.
        /// </summary>
        /// <param name="applicationId">Application Id generating the message.</param>
        /// <param name="applicationName">Application name generating the message.</param>
        /// <param name="eventId">Event of the component.</param>
        /// <param name="messagesId">Messages Id to use for the localization of the message.</param>
        /// <param name="eventSeverityLevel">Severity of the event generating the message.</param>
        /// <param name="applicationSeverityLevel">Severity of the application generating the message.</param>
        /// <param name="eventSubId">Event Sub id identify a specific instance of the event generating the messages.</param>
        /// <param name="args">arguments of the message according with the message template.</param>
        void AddMessageWithSubEvent(Guid applicationId, string applicationName, MessagesId eventId,
            MessagesId messagesId,
            SeverityLevel eventSeverityLevel, SeverityLevel applicationSeverityLevel, string eventSubId,
            params object[] args);

        /// <summary>
        /// Adds new message to collection.
        /// </summary>
        /// <param name="applicationId">Application Id generating the message.</param>
        /// <param name="applicationName">Application name generating the message.</param>
        /// <param name="eventId">Event of the component.</param>
        /// <param name="messagesId">Messages Id to use for the localization of the message.</param>
        /// <param name="eventSeverityLevel">Severity of the event generating the message.</param>
        /// <param name="applicationSeverityLevel">Severity of the application generating the message.</param>
        /// <param name="args">arguments of the message according with the message template.</param>
        void AddMessage(Guid applicationId, string applicationName, MessagesId eventId, MessagesId messagesId,
            SeverityLevel eventSeverityLevel, SeverityLevel applicationSeverityLevel, params object[] args);

        /// <summary>
        /// Adds new simple message to collection.
        /// </summary>
        /// <param name="applicationId">Application Id generating the message.</param>
        /// <param name="applicationName">Application name generating the message.</param>
        /// <param name="eventId">Event of the component.</param>
        /// <param name="eventSeverityLevel">Severity of the event generating the message.</param>
        /// <param name="applicationSeverityLevel">Severity of the application generating the message.</param>
        /// <param name="args">arguments of the message according with the message template.</param>
        void AddMessage(Guid applicationId, MessagesId applicationName, MessagesId eventId,
            SeverityLevel eventSeverityLevel, SeverityLevel applicationSeverityLevel, params object[] args);

        /// <summary>
        /// Adds new simple message to collection.
        /// </summary>
        /// <param name="applicationId">Application Id generating the message.</param>
        /// <param name="applicationName">Application name generating the message.</param>
        /// <param name="eventId">Event of the component.</param>
        /// <param name="eventSeverityLevel">Severity of the event generating the message.</param>
        /// <param name="applicationSeverityLevel">Severity of the application generating the message.</param>
        /// <param name="args">arguments of the message according with the message template.</param>
        void AddMessage(Guid applicationId, string applicationName, MessagesId eventId,
            SeverityLevel eventSeverityLevel, SeverityLevel applicationSeverityLevel, params object[] args);

        /// <summary>
        /// Adds new message to collection.
        /// </summary>
        /// <param name="eventId">Event of the component.</param>
        /// <param name="messagesId">Messages Id to use for the localization of the message.</param>
        /// <param name="eventSeverityLevel">Severity of the event generating the message.</param>
        /// <param name="applicationSeverityLevel">Severity of the application generating the message.</param>
        /// <param name="args">arguments of the message according with the message template.</param>
        void AddMessageWithProductNameAsTitle(MessagesId eventId, MessagesId messagesId,
            SeverityLevel eventSeverityLevel,
            SeverityLevel applicationSeverityLevel, params object[] args);

        /// <summary>
        ///     Enumerates messages.
        /// </summary>
        /// <returns> collection of SbaMessage. </returns>
        IEnumerable<SbaMessage> EnumerateMessages();

        /// <summary>
        ///     Reads messages filters configuration.
        /// </summary>
        /// <returns> Collection of filter settings. </returns>
        IEnumerable<MessagesFilterSettings> EnumerateMessagesFilters();

        /// <summary>
        ///     Sets message filter configuration.
        /// </summary>
        /// <param name="filter"> Filter configuration to set. </param>
        void SetMessageFilter(MessagesFilterSettings filter);

        /// <summary>
        /// Unconfigure belongs next to the service-level unconfigure, which clears the service's
        /// configuration.
        /// </summary>
        void Unconfigure();

        /// <summary>
        ///     Saves configuration.
        /// </summary>
        void Save();

        /// <summary>
        /// The ignore flag is saved with the message, in line with EventState.Ignore.
        /// </summary>
        void SaveMessage(SbaMessage message, Boolean ignore);

        /// <summary>
        /// A message is identified by application id, event id and sub id together, so several
        /// instances of the same event can be stored separately.
        /// </summary>
        void DeleteMessage(Guid appId, MessagesId eventid, string eventSubId);
    }
}
