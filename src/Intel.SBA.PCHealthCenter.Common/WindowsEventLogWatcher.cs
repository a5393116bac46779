/*
 * Watches a Windows event log for records matching a query and hands each new record to the
 * caller's handler. Starting first switches the log on in circular mode and saves that
 * configuration, then replaces any earlier watcher, so an instance holds at most one live watcher.
 * Stopping and disposing both tear it down and do nothing when none exists.
 */
using System;
using System.Diagnostics.Eventing.Reader;

namespace Intel.SBA.PCHealthCenter.Common
{
    public sealed class WindowsEventLogWatcher : IDisposable
    {
        /// <summary>
        /// Static, so starts and stops on every instance are serialized together; the lock is
        /// reentrant, which lets StartWatchingForUpdates and Dispose call StopWatchingForUpdates
        /// while holding it.
        /// </summary>
        private static readonly object _locker = new object();
        private EventLogWatcher _watcher;

        public void StartWatchingForUpdates(string logPath, string query, EventHandler<EventRecordWrittenEventArgs> handler)
        {
            using (var logInfo = new EventLogConfiguration(logPath) { IsEnabled = true, LogMode = EventLogMode.Circular })
            {
                logInfo.SaveChanges();

                lock (_locker)
                {
                    var logQuery = new EventLogQuery(logPath, PathType.LogName, query);
                    StopWatchingForUpdates();
                    _watcher = new EventLogWatcher(logQuery);
                    _watcher.EventRecordWritten += handler;
                    _watcher.Enabled = true;
                }
            }
        }

        public void StopWatchingForUpdates()
        {
            lock (_locker)
            {
                if(_watcher == null)
                {
                    return;
                }

                _watcher.Enabled = false;
                _watcher.Dispose();
                _watcher = null;
            }
        }

        public void Dispose()
        {
            lock (_locker)
            {
                StopWatchingForUpdates();
            }
        }
    }
}
