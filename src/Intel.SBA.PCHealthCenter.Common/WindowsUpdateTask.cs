/*
 * Ties a health-center task to Windows Automatic Updates through one WUApiLib
 * AutomaticUpdatesClass object per instance. The getters read the service's own settings and
 * results to report the last and next run, whether the configured frequency, day and hour match,
 * and whether an update seems under way; ScheduleTask writes the task's frequency, day and hour
 * back into those settings. StartWatchingForUpdates polls the settings on a timer and raises
 * TaskUpdateEvent, and StopWatchingForUpdates and Dispose end that polling. Four getters catch
 * failures, log them and return DateTime.MinValue or false instead of throwing.
 */
using System;
using System.Diagnostics;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.Utils;
using Intel.SBA.Common.Configuration;
using System.Threading;


namespace Intel.SBA.PCHealthCenter.Common
{
    /// <summary>
    /// The AU object
    /// </summary>
    internal class WindowsUpdateTask : HealthCenterTaskBase 
    {
        /// <summary>
        /// Static, so timer starts, stops and disposal are serialized across every
        /// WindowsUpdateTask instance; Monitor locks are reentrant, which lets
        /// StartWatchingForUpdates call StopWatchingForUpdates inside the lock.
        /// </summary>
        private static readonly object _locker = new object();
        private readonly WUApiLib.AutomaticUpdatesClass _automaticUpdates;
        private Timer _watcher;
        /// <summary>
        /// Grace window used by Running: for five minutes after the scheduled hour the update
        /// counts as running even if no updater process is seen.
        /// </summary>
        private static readonly TimeSpan MinutesToWaitBeforeUpdateStarts = TimeSpan.FromMinutes(5);
        private bool _disposed;

        /// <summary>
        /// The COM object is created once and kept for the instance's lifetime; every getter and
        /// ScheduleTask reads or writes through it.
        /// </summary>
        public WindowsUpdateTask(TaskData taskData, ILogger logger) : base(taskData, logger)
        {
            _automaticUpdates = new WUApiLib.AutomaticUpdatesClass();
        }
        public override DateTime LastTimeTaskRun
        {
            get
            {
                try
                {
                    // Stays DateTime.MinValue when neither result date is a DateTime, and that
                    // value is returned without local conversion.
                    DateTime lastTimeTaskRun = DateTime.MinValue;

                    // Check for LastInstallationSuccessDate
                    if (_automaticUpdates.Results.LastInstallationSuccessDate != null && _automaticUpdates.Results.LastInstallationSuccessDate.GetType() == typeof(DateTime))
                    {
                        lastTimeTaskRun = (DateTime)_automaticUpdates.Results.LastInstallationSuccessDate;
                    }
                    
                    // Check for LastSearchSuccessDate
                    if (_automaticUpdates.Results.LastSearchSuccessDate != null && _automaticUpdates.Results.LastSearchSuccessDate.GetType() == typeof(DateTime))
                    {
                        // Keeps the later of the two dates. E.g., an installation two days ago and
                        // a search yesterday give yesterday; if the installation date was not a
                        // DateTime, lastTimeTaskRun is still MinValue and the search date wins.
                        lastTimeTaskRun = (_automaticUpdates.Results.LastInstallationSuccessDate != null && lastTimeTaskRun.CompareTo((DateTime) _automaticUpdates.Results.LastSearchSuccessDate) > 0)
                                              ? lastTimeTaskRun
                                              : (DateTime)_automaticUpdates.Results.LastSearchSuccessDate;
                    }

                    //localized task time run
                    return lastTimeTaskRun.CompareTo(DateTime.MinValue) == 0 ? lastTimeTaskRun : lastTimeTaskRun.ToLocalTime();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    // MinValue here is the same value returned when no date is available, so a
                    // failure reads like a task that never ran.
                    return DateTime.MinValue;
                }
            }            
        }

        public override DateTime NextTimeScheduled
        {
            get
            {
                try
                {
                    var dateTime = DateTime.Now;
                    // Starts from midnight today and adds the configured whole hour, so minutes
                    // never appear in the result.
                    var nextTimeScheduled = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);

                    // Update the time accordingly
                    nextTimeScheduled = nextTimeScheduled.AddHours(_automaticUpdates.Settings.ScheduledInstallationTime);

                    // Update the day accordingly. Based on AU spec the days of the week start at ONE
                    if (_automaticUpdates.Settings.ScheduledInstallationDay == WUApiLib.AutomaticUpdatesScheduledInstallationDay.ausidEveryDay)
                    {
                        // Next time will be today or tomorrow
                        if (nextTimeScheduled.CompareTo(dateTime) <= 0)
                        {
                            nextTimeScheduled = nextTimeScheduled.AddDays(1);
                        }
                    }
                    else
                    {
                        // This is the proper day minus one day. 
                        var days = (7 + (int)_automaticUpdates.Settings.ScheduledInstallationDay - 1 - ((int)dateTime.DayOfWeek)) % 7;
                        // ScheduledInstallationDay counts Sunday as 1, hence the minus one to line
                        // up with DayOfWeek. E.g., Wednesday (4) seen on a Monday (1) gives (7 + 4
                        // - 1 - 1) % 7 = 2 days ahead.
                        nextTimeScheduled = nextTimeScheduled.AddDays(days);

                        // In the case of the same day, must check that it is not past the time on that day.
                        // If it is, add 7
                        if (nextTimeScheduled.CompareTo(dateTime) <= 0)
                        {
                            // Same weekday but the hour has already passed, so the next run is a
                            // week later; on an every-day schedule the same case moves it only one
                            // day.
                            nextTimeScheduled = nextTimeScheduled.AddDays(7);
                        }
                    }

                    return nextTimeScheduled;
                }
                catch (Exception exception)
                {
                    Logger.Error(exception);
                    return DateTime.MinValue;
                }
            }
        }

        public override bool IsConfigurationConsistent
        {
            get
            {
                try
                {
                    // Consistent only when the service is enabled, the notification level is
                    // scheduled installation (disabled for Off), the day matches the frequency and
                    // the hour equals TimeOfDay.Hours. Minutes are ignored.
                    var isConsistent = true;
                    
                    isConsistent &= _automaticUpdates.ServiceEnabled;
                    
                    isConsistent &= _automaticUpdates.Settings.NotificationLevel == (TaskFrequency == TaskFrequency.None ? WUApiLib.AutomaticUpdatesNotificationLevel.aunlDisabled : WUApiLib.AutomaticUpdatesNotificationLevel.aunlScheduledInstallation);
                    
                    if (TaskFrequency == TaskFrequency.Daily)
                    {
                        isConsistent &= _automaticUpdates.Settings.ScheduledInstallationDay == WUApiLib.AutomaticUpdatesScheduledInstallationDay.ausidEveryDay;
                    }

                    if (TaskFrequency == TaskFrequency.Weekly)
                    {
                        // Uses the same minus-one offset as ScheduleTask, e.g. DayOfWeek.Monday
                        // (1) matches an installation day value of 2.
                        isConsistent &= (int)_automaticUpdates.Settings.ScheduledInstallationDay - 1 == (int)DayOfWeek;
                    }
                    
                    isConsistent &= _automaticUpdates.Settings.ScheduledInstallationTime == TimeOfDay.Hours;

                    return isConsistent;
                }
                catch (Exception exception)
                {
                    Logger.Error(exception);
                    // Any failure reading the settings reports the configuration as inconsistent.
                    return false;
                }
            }
        }
        public override void ScheduleTask()
        {
            // Enabled is false when the Automatic Updates settings are read-only or cannot be
            // read, and then nothing is changed.
            if (!Enabled)
            {
                throw new InvalidOperationException(string.Format(LocalizedMessages.GetMessage(MessagesId.WindowsUpdateConfigurationException), GlobalApplicationInfo.PcHealthAppName));
            }

            if (!_automaticUpdates.ServiceEnabled)
            {
                _automaticUpdates.EnableService();
            }
            
            // Scheduled installation is set first and only replaced with disabled for
            // TaskFrequency.None, so Daily and Weekly need no notification-level step of their
            // own; None leaves the installation day as it was.
            _automaticUpdates.Settings.NotificationLevel = WUApiLib.AutomaticUpdatesNotificationLevel.aunlScheduledInstallation;
            switch (TaskFrequency)
            {
                case TaskFrequency.None:
                    _automaticUpdates.Settings.NotificationLevel = WUApiLib.AutomaticUpdatesNotificationLevel.aunlDisabled;
                    break;
                case TaskFrequency.Daily:
                    _automaticUpdates.Settings.ScheduledInstallationDay = WUApiLib.AutomaticUpdatesScheduledInstallationDay.ausidEveryDay;
                    break;
                case TaskFrequency.Weekly:                    
                    // Inverse of the conversion used when reading: DayOfWeek.Sunday (0) becomes
                    // installation day 1.
                    _automaticUpdates.Settings.ScheduledInstallationDay = (WUApiLib.AutomaticUpdatesScheduledInstallationDay)((int)DayOfWeek + 1);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Only the hour is stored; minutes and seconds in TimeOfDay are dropped, matching the
            // hour-only comparison in IsConfigurationConsistent.
            _automaticUpdates.Settings.ScheduledInstallationTime = TimeOfDay.Hours;
            DayOfWeek = DayOfWeek;
            TimeOfDay = TimeOfDay;
            // Writes all the setting changes above back to Automatic Updates in one call; an
            // exception here reaches the caller.
            _automaticUpdates.Settings.Save();

        }

        public override bool Enabled
        {
            get
            {
                try
                {
                    // Read-only settings, or any error reading them, make the task count as not
                    // enabled.
                    return !_automaticUpdates.Settings.ReadOnly;
                }
                catch (Exception exception)
                {
                    Logger.Error(exception);
                    return false;
                }                
            }
        }
        
        public override void StartWatchingForUpdates()
        {
            lock (_locker)
            {
                StopWatchingForUpdates();
                // A Timer built without a due time does not fire until Change is called. Each tick
                // refreshes the settings, logging a failure, then raises TaskUpdateEvent on a
                // thread-pool thread, whether or not anything changed.
                _watcher = new Timer(_ =>
                                         {
                                             try
                                             {
                                                 using (new RevertToSelfContext())
                                                 {
                                                     _automaticUpdates.Settings.Refresh();

                                                 }
                                             }
                                             catch (Exception exception)
                                             {
                                                 Logger.Error(exception);
                                             }
                                             if (TaskUpdateEvent != null)
                                                 TaskUpdateEvent(Name);
                                         });
                // First tick after 30 seconds, then every 30 seconds until StopWatchingForUpdates
                // or Dispose disposes the timer.
                _watcher.Change(30000, 30000);
            }
        }

        public override void StopWatchingForUpdates()
        {
            lock (_locker)
            {
                if(_watcher == null)
                {
                    return;
                }

                _watcher.Dispose();
                _watcher = null;
            }
        }

        /// <summary>
        /// Releases unmanaged and optionally managed resources
        /// </summary>
        /// <param name="disposing"> </param>
        protected override void Dispose(bool disposing)
        {
            lock (_locker)
            {
                // _disposed limits the timer teardown to the first call, while base.Dispose still
                // runs on every call.
                if (!_disposed)
                {
                    if (disposing)
                    {
                        if (_watcher != null)
                        {
                            _watcher.Dispose();
                            _watcher = null;
                        }
                    }

                    _disposed = true;
                }

                base.Dispose(disposing);
            }
        }
        
        /// <summary>
        /// Gets a value indicating whether this instance is task running.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is task running; otherwise, <c>false</c>.
        /// </value>
        public override bool IsTaskRunning
        {
            get
            {
                // Always false; detection through processes and the schedule is done in Running
                // instead.
                return false;
            }
        }

        public override bool Running
        {
            get
            {
                DateTime dateTime = DateTime.Now;
                DateTime updaterNextRun = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);

                // Builds today's scheduled slot; for a weekly day it moves forward 0 to 6 days
                // but, unlike NextTimeScheduled, never past a slot that has already gone by today.
                updaterNextRun = updaterNextRun.AddHours(_automaticUpdates.Settings.ScheduledInstallationTime);
                if (_automaticUpdates.Settings.ScheduledInstallationDay != WUApiLib.AutomaticUpdatesScheduledInstallationDay.ausidEveryDay)
                {
                    var days = ( 7 + ((int)_automaticUpdates.Settings.ScheduledInstallationDay - 1) - ((int)dateTime.DayOfWeek)) % 7;
                    updaterNextRun = updaterNextRun.AddDays(days);
                }

                // E.g., an installation hour of 3 checked at 3:02 gives two minutes, inside the
                // five-minute window, so Running reports true; at 3:10, or before 3:00, it falls
                // through to the process check.
                TimeSpan timeSpan = dateTime.Subtract(updaterNextRun);

                //if updater should run and didn't start in last x minutes, consider as failed
                if (dateTime > updaterNextRun && timeSpan < MinutesToWaitBeforeUpdateStarts)
                {
                    return true;
                }

                // Otherwise an update counts as running while any process named Wuauclt or
                // TrustedInstaller exists.
                Process[] windowsUpdaterProcesses = Process.GetProcessesByName("Wuauclt");
                // Windows version XP does not have Wuauclt by default
                return windowsUpdaterProcesses.Length > 0 || Process.GetProcessesByName("TrustedInstaller").Length > 0;
            }
        }

        public override bool Run()
        {
            try
            {
                // DetectNow only asks Automatic Updates to start a detection; true means the
                // request did not throw, not that updates were found or installed.
                _automaticUpdates.DetectNow();                
                
                return true;

            }
            catch (Exception e)
            {
                SbaLogger.Instance.Error("Unable to run task " + Name);
                SbaLogger.Instance.Error(e);

                return false;
            }
        }
    }
}
