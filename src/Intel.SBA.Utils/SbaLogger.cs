/*
 * Provides one shared logger that names its log file after the current process and starts at Info
 * level. Each entry passes a level filter, is stamped with the time and a label, and is appended
 * to the file under a lock shared by all threads. A failure to create the folder or to write the
 * file is reported to the event log instead of being thrown. Event-log entries are written under a
 * source name read from the resources, using the unlocalized message text.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace Intel.SBA.Utils
{
    /// <summary>
    /// The shared logger: appends a line per entry at or above Level to the module's log file under
    /// the common application data folder, and writes event-log entries under the service's event
    /// source. A log file that can't be opened or written is reported to the event log.
    /// </summary>
    public sealed class SbaLogger : ILogger
    {
        private static readonly SbaLogger _instance = new SbaLogger();
        /// <summary>
        /// Serializes the file appends so lines from concurrent threads don't interleave; it guards
        /// only the append, not Level or FileName.
        /// </summary>
        private readonly object _sync = new object();

        private SbaLogger()
        {
            Level = LoggingLevel.Info;
            // Init can be called again later to point the log at another module's file. Until then
            // the process name is used, so a process named Foo.exe logs to Foo.log.
            Init(Process.GetCurrentProcess().ProcessName);
        }

        public static SbaLogger Instance
        {
            get { return _instance; }
        }

        public LoggingLevel Level { get; set; }

        /// <summary>
        /// The file the entries go to.
        /// </summary>
        public string FileName { get; private set; }

        public bool Init(string moduleName)
        {
            // The three folder names come from the resources in the invariant culture, so the path
            // stays the same whatever Culture is set.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                LocalizedMessages.GetMessage(NonLocalizedMessagesId.StrBusiness),
                LocalizedMessages.GetMessage(NonLocalizedMessagesId.StrIt),
                LocalizedMessages.GetMessage(NonLocalizedMessagesId.LogsFolderName));
            // FileName is set before the directory is created, so even after a failed Init later
            // writes target it, and each failed write goes to the event log.
            FileName = Path.Combine(folder, moduleName + ".log");
            try
            {
                Directory.CreateDirectory(folder);
                return true;
            }
            catch (Exception)
            {
                LogEventLog(MessagesId.LogFileOpenError, EventLogEntryType.Warning);
                return false;
            }
        }

        public void Log(LoggingLevel level, string format, params object[] args)
        {
            // Levels are compared by the enum's numeric order, so an entry is written only when
            // its level is not below Level; an entry tagged Nolog is never written.
            if (level < Level || level == LoggingLevel.Nolog)
                return;
            // Without args the format text is written as it is, so braces in a plain message don't
            // make string.Format throw.
            Write(level.ToString(), args.Length == 0 ? format : string.Format(format, args));
        }

        public void Log(LoggingLevel level, Exception ex)
        {
            // The exception goes through {0}, so its ToString, stack trace included, is what gets
            // logged.
            Log(level, "{0}", ex);
        }

        public void LogStringEventLog(int eventId, string message, SeverityLevel level)
        {
            // Any level other than Error or Warning maps to Information.
            EventLogEntryType type = level == SeverityLevel.Error ? EventLogEntryType.Error
                : level == SeverityLevel.Warning ? EventLogEntryType.Warning : EventLogEntryType.Information;
            try
            {
                EventLog.WriteEntry(LocalizedMessages.GetMessage(NonLocalizedMessagesId.ServiceEventLogName), message, type, eventId);
            }
            catch (Exception)
            {
                // The event log is the last resort; nothing is left to report to.
            }
        }

        public void LogEventLog(MessagesId eventId, EventLogEntryType type)
        {
            // Always uses the unlocalized text, so event-log entries read the same whatever
            // Culture is.
            LogStringEventLog((int)eventId, LocalizedMessages.GetUnlocalizedMessage(eventId),
                type == EventLogEntryType.Error ? SeverityLevel.Error
                : type == EventLogEntryType.Warning ? SeverityLevel.Warning : SeverityLevel.Normal);
        }

        public void Critical(Exception ex) { Log(LoggingLevel.Critical, ex); }
        public void Critical(string message) { Log(LoggingLevel.Critical, message); }
        public void Error(Exception ex) { Log(LoggingLevel.Error, ex); }
        public void Error(string message) { Log(LoggingLevel.Error, message); }
        public void Error(Exception ex, string message) { Log(LoggingLevel.Error, "{0} {1}", message, ex); }
        public void Info(Exception ex) { Log(LoggingLevel.Info, ex); }
        public void Info(string message) { Log(LoggingLevel.Info, message); }
        public void Verbose(Exception ex) { Log(LoggingLevel.Verbose, ex); }
        public void Verbose(string message) { Log(LoggingLevel.Verbose, message); }
        public void Warning(Exception ex) { Log(LoggingLevel.Warning, ex); }
        public void Warning(string message) { Log(LoggingLevel.Warning, message); }

        /// <summary>
        /// Support information is written whatever the level, unless logging is off.
        /// </summary>
        public void SupportInfo(string message)
        {
            if (Level != LoggingLevel.Nolog)
                Write("SupportInfo", message);
        }

        public void SupportInfo(MessagesId id)
        {
            SupportInfo(LocalizedMessages.GetUnlocalizedMessage(id));
        }

        private void Write(string label, string text)
        {
            // Each line is the local time as yyyy-MM-dd HH:mm:ss.fff, the label in brackets, the
            // text and a newline; the invariant culture keeps the separators fixed.
            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}",
                DateTime.Now, label, text, Environment.NewLine);
            lock (_sync)
            {
                try
                {
                    // Each call opens, appends to and closes the file, so no handle is held
                    // between entries.
                    File.AppendAllText(FileName, line);
                }
                catch (Exception)
                {
                    // A failed append is not retried and the entry is lost. Only a warning with a
                    // fixed id reaches the event log, and that path never calls Write again, so it
                    // cannot recurse.
                    LogEventLog(MessagesId.LogFileWriteError, EventLogEntryType.Warning);
                }
            }
        }
    }
}
