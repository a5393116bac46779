/*
 * Holds the status logic for one scheduled health-center task, built from a TaskData record. The
 * constructor copies the record's name and schedule fields, and the properties read and write its
 * ignore flags, signature info and timestamps. Derived types supply run times, consistency and
 * scheduling through the abstract members, and the rest is computed from those values and
 * DateTime.Now, so results can change between reads. State ranks conditions in a fixed order and
 * returns one TaskStatus. Ignore, IgnoreFailure, IgnoreIncomplete, TaskFailedAgain and
 * LogErrorMessage decide whether a known problem stays hidden or is reported again.
 */
namespace Intel.SBA.PCHealthCenter.Common
{
    using System;
    using ServiceManager.Common;
    using Utils;

    public abstract class HealthCenterTaskBase : IDisposable
    {
        /// <summary>
        /// Days without a successful run before a task counts as failed; only a TaskData frequency
        /// of Monthly uses the longer figure below, so LastDayOfTheMonth also uses 14.
        /// </summary>
        private const int UnsuccesfullTaskPeriodAlert = 14;
        private const int UnsuccesfullMonthlyTaskPeriodAlert = 45;
        /// <summary>
        /// Invoked by derived types with the task Name when they detect a change.
        /// </summary>
        public TaskUpdateEvent TaskUpdateEvent;
        private bool _disposed;

        public TaskData TaskData { get; protected set; }

        public string Name { get; protected set; }

        public TaskType TaskType { get; protected set; }

        public TaskFrequency TaskFrequency { get; protected set; }

        public TimeSpan TimeOfDay { get; protected set; }

        public DayOfWeek DayOfWeek { get; protected set; }

        public bool IsSelected { get; set; }

        /// <summary>
        /// Setting a new scheduling date also clears the last warning time and the sent-error flag,
        /// so failure alerts start over from the new schedule.
        /// </summary>
        public DateTime TaskSchedulingSettingDate
        {
            get { return TaskData.TaskSchedulingSettingDate; }
            set
            {
                TaskData.TaskSchedulingSettingDate = value;
                TaskData.LastUnsucesfullWarning = DateTime.MinValue;
                TaskData.TaskFailedErrorMessageWasSent = false;
            }
        }

        /// <summary>
        /// Counts days since the later of the last successful run and the scheduling date, so a
        /// schedule change restarts the count. Example: settings saved 20 days ago and last success
        /// 30 days ago give 20 days, which is failed for a daily or weekly task (20 ≥ 14) but not
        /// for a monthly one (20 &lt; 45). Reading it also stores the count in
        /// TimeFromLastSuccesfullRun.
        /// </summary>
        public bool TaskFailed
        {
            get
            {
                var lastKnownSuccesfullRun = (TaskData.LastKnownSuccesfullRun <= TaskSchedulingSettingDate) ? TaskData.TaskSchedulingSettingDate : TaskData.LastKnownSuccesfullRun;
                TimeFromLastSuccesfullRun = DateTime.Now.Subtract(lastKnownSuccesfullRun).Days;
                var taskAlertPeriod = ((TaskData.TaskFrequency == TaskFrequency.Monthly) ? UnsuccesfullMonthlyTaskPeriodAlert : UnsuccesfullTaskPeriodAlert);
                return TimeFromLastSuccesfullRun >= taskAlertPeriod;
            }
        }

        /// <summary>
        /// Returns the first matching condition in priority order: compromised executable,
        /// disabled, running, inconsistent configuration that is not ignored, configured but not
        /// yet run, missed schedule, and otherwise Successful. The inconsistent and missed cases
        /// become the harsher MisConfigured or Failed only after TaskFailed's alert period has
        /// passed. Any exception is logged and reported as NotConfigured.
        /// </summary>
        public virtual TaskStatus State
        {
            get
            {
                try
                {
                    if (TaskData != null && TaskData.FileCertInfoObject != null && TaskData.FileCertInfoObject.IsCompromised)
                    {
                        return TaskStatus.Corrupted;
                    }
                    if (!Enabled)
                    {
                        return TaskStatus.Disabled;
                    }
                    if (IsTaskRunning)
                    {
                        return TaskStatus.Running;
                    }
                    if (!IsConfigurationConsistent && TaskData != null && !TaskData.IgnoreMisconfiguration)
                    {
                        return TaskFailed ? TaskStatus.MisConfigured : TaskStatus.NotConfigured;
                    }
                    if (IsConfigured)
                    {
                        return TaskStatus.Configured;
                    }
                    if (IsMissedSchedule)
                    {
                        return TaskFailed ? TaskStatus.Failed : TaskStatus.Missed;
                    }
                    return TaskStatus.Successful;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return TaskStatus.NotConfigured;
                }
            }
        }

        /// <summary>
        /// True when both the previous scheduled slot and the last actual run come before the
        /// scheduling setting date, meaning the schedule was set after the last slot and the task
        /// has not run since. Example: a weekly task due on the 10th has its last slot on the 3rd;
        /// with settings saved on the 5th and a last run on the 1st, it is configured.
        /// </summary>
        public bool IsConfigured
        {
            get
            {
                var lastTimeScheduled = LastTimeScheduled;
                if(lastTimeScheduled.CompareTo(TaskSchedulingSettingDate) < 0)
                {
                    return LastTimeTaskRun.CompareTo(TaskSchedulingSettingDate) < 0;
                }

                return false;
            }
        }

        /// <summary>
        /// A missed schedule counts as incomplete only outside the freshly configured window that
        /// IsConfigured detects.
        /// </summary>
        public virtual bool IsIncomplete
        {
            get { return !IsConfigured && IsMissedSchedule; }
        }

        public TaskStatus ReportedState { get; set; }

        public DateTime ReportedLastTimeTaskRun { get; set; }

        /// <summary>
        /// Steps back one interval from the next run. A weekly task due on the 10th gives the 3rd,
        /// and UponBoot, with 0 days, gives the next run itself.
        /// </summary>
        public virtual DateTime LastTimeScheduled
        {
            get { return NextTimeScheduled.AddDays(-GetIntervalLengthInDays()); }
        }

        public DateTime ReportedNextTimeScheduled { get; set; }

        public virtual int NextScheduleInterval
        {
            get { return GetIntervalLengthInDays(); }
        }

        public virtual string LastError
        {
            get { return null; }
        }

        public abstract DateTime LastTimeTaskRun { get; }

        public abstract DateTime NextTimeScheduled { get; }

        public abstract bool IsConfigurationConsistent { get; }

        public abstract void ScheduleTask();

        public abstract bool Enabled { get; }

        /// <summary>
        /// taskData must not be null. Name, TaskFrequency, TimeOfDay and DayOfWeek are copied once
        /// here, while several properties below read TaskData directly.
        /// </summary>
        protected HealthCenterTaskBase(TaskData taskData, ILogger logger)
        {
            Logger = logger;
            TaskData = taskData;
            Name = taskData.Name;
            TaskType = taskData.TaskType;
            TaskFrequency = taskData.TaskFrequency;
            TimeOfDay = taskData.TimeOfDay;
            DayOfWeek = taskData.DayOfWeek;
            IsSelected = taskData.IsSelected;
        }

        public abstract void StartWatchingForUpdates();

        public abstract void StopWatchingForUpdates();

        /// <summary>
        /// Only marks the instance as disposed. WindowsTaskSchedulerTask releases its watchers
        /// before calling this.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~HealthCenterTaskBase()
        {
            Dispose(false);
        }

        /// <summary>
        /// Maps the frequency to the day span used by LastTimeScheduled and IsMissedSchedule. Both
        /// monthly kinds use 63. Any other value throws ArgumentOutOfRangeException, which State
        /// catches and reports as NotConfigured.
        /// </summary>
        private int GetIntervalLengthInDays()
        {
            switch (TaskFrequency)
            {
                case TaskFrequency.UponBoot:
                    return 0;
                case TaskFrequency.Daily:
                    return 1;
                case TaskFrequency.Weekly:
                    return 7;
                case TaskFrequency.Monthly:
                case TaskFrequency.LastDayOfTheMonth:
                    return 63;
                default:
                    throw new ArgumentOutOfRangeException("TaskFrequency");
            }
        }

        protected ILogger Logger { get; private set; }

        public virtual void CreateAsDisabledIfTaskNotExist() { }

        public virtual void SaveTaskSignDetails() { }

        public virtual bool CheckTaskSignature()
        {
            return true;
        }

        public virtual void StartFileSystemWatcher() { }

        /// <summary>
        /// A schedule is missed only when both the last run and the last known successful run are
        /// more than one interval old. Example: a daily task last run 30 hours ago exceeds 1 day,
        /// so the last success date is then checked the same way. UponBoot's interval of zero makes
        /// any elapsed time count.
        /// </summary>
        public virtual bool IsMissedSchedule
        {
            get
            {
                var now = DateTime.Now;

                var timeFromLastTaskRun = now.Subtract(LastTimeTaskRun);
                if(timeFromLastTaskRun > TimeSpan.FromDays(NextScheduleInterval))
                {
                    var timeFromLastSuccesfulRun = DateTime.Now.Subtract(TaskData.LastKnownSuccesfullRun);
                    if (timeFromLastSuccesfulRun > TimeSpan.FromDays(NextScheduleInterval))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public virtual bool Running { get { return false; } }

        public virtual bool Run() { return true; }

        public virtual bool IsTaskRunning
        {
            get { return Running; }
        }

        /// <summary>
        /// True when a failure or incompleteness is present and ignored and any misconfiguration is
        /// also ignored, or when a misconfiguration is present and ignored and any failure or
        /// incompleteness present is ignored as well.
        /// </summary>
        public bool Ignore
        {
            get
            {
                var incomplete = IsIncomplete;
                var taskFailed = TaskFailed;
                var configurationInconsistance = !IsConfigurationConsistent;

                return (((taskFailed && TaskData.IgnoreFailure) ||
                         (incomplete && TaskData.IgnoreIncomplete)) &&
                        (!configurationInconsistance || TaskData.IgnoreMisconfiguration)) ||
                       (TaskData.IgnoreMisconfiguration && configurationInconsistance &&
                        (!taskFailed || TaskData.IgnoreFailure) &&
                        (!incomplete || TaskData.IgnoreIncomplete));
            }
        }

        /// <summary>
        /// Turning the ignore on records the next scheduled time and the current time, which
        /// TaskFailedAgain later compares against; turning it off resets both to MinValue.
        /// IgnoreIncomplete writes the same two fields, so setting either one overwrites the
        /// other's baseline.
        /// </summary>
        public bool IgnoreFailure
        {
            set
            {
                TaskData.IgnoreFailure = value;
                TaskData.IgnoreNextTimeScheduled = value ? NextTimeScheduled : DateTime.MinValue;
                TaskData.IgnoreDate = value ? DateTime.Now : DateTime.MinValue;
            }
        }

        public bool IgnoreIncomplete
        {
            set
            {
                TaskData.IgnoreIncomplete = value;
                TaskData.IgnoreNextTimeScheduled = value ? NextTimeScheduled : DateTime.MinValue;
                TaskData.IgnoreDate = value ? DateTime.Now : DateTime.MinValue;
            }
        }

        /// <summary>
        /// A message is due if none was sent yet, or if the failure is ignored but TaskFailedAgain
        /// shows a new run or schedule since the ignore was set.
        /// </summary>
        public bool LogErrorMessage
        {
            get { return !TaskData.TaskFailedErrorMessageWasSent || ((TaskData.IgnoreFailure) && TaskFailedAgain); }
        }

        /// <summary>
        /// True once the scheduler has moved past the values recorded when the ignore was set: a
        /// later next-run time, or a run after the ignore date. While those values are MinValue,
        /// any real later time makes this true.
        /// </summary>
        public bool TaskFailedAgain
        {
            get
            {
                var changeInNextTimeScheduled = TaskData.IgnoreNextTimeScheduled < NextTimeScheduled;
                var changeInLastTimeTaskRun = TaskData.IgnoreDate < LastTimeTaskRun;

                return changeInNextTimeScheduled || changeInLastTimeTaskRun;
            }
        }

        /// <summary>
        /// Written as a side effect of reading TaskFailed and holds the last computed whole-day
        /// count.
        /// </summary>
        public int TimeFromLastSuccesfullRun { get; set; }
    }
}
