/*
 * Contract for a logger. It is set up through Init with a module name and has a settable
 * LoggingLevel. It logs a formatted message or an exception at a given level, writes Windows event
 * log entries keyed by an integer or a MessagesId, and offers shortcuts for each severity that
 * take either a message or an exception.
 */
using System;
using System.Diagnostics;

namespace Intel.SBA.Utils
{
    public interface ILogger
    {
        LoggingLevel Level { set; get; }
        bool Init(string moduleName);
        void Log(LoggingLevel level, string format, params object[] args);
        void Log(LoggingLevel level, Exception ex);

        void LogStringEventLog(int eventId, string message, SeverityLevel level);

        void LogEventLog(MessagesId eventId, EventLogEntryType type);

        void Critical(Exception ex);
        void Critical(string message);

        void Error(Exception ex);
        void Error(string message);

        void Info(Exception ex);
        void Info(string message);

        void Verbose(Exception ex);
        void Verbose(string message);

        void Warning(Exception ex);
        void Warning(string message);

        void SupportInfo(string message);
    }
}
