/*
 * Backs a health-center task with a registered Windows Task Scheduler task, through the
 * TaskScheduler COM interfaces connected to the local scheduler. ScheduleTask and
 * CreateAsDisabledIfTaskNotExist register definitions under a product folder. The read-only
 * properties fetch the registered task again on every access and compare its trigger, action and
 * run level with TaskData to feed the base status logic. A watcher on the scheduler's operational
 * event log and one on the executable file raise TaskUpdateEvent. CheckTaskSignature compares the
 * executable's Authenticode signature with a stored record and disables or re-enables the task.
 */
using Intel.SBA.Security.Authenticode;
using Intel.SBA.IsvSdk.Common;

namespace Intel.SBA.PCHealthCenter.Common
{
    using System;
    using System.Diagnostics.Eventing.Reader;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using TaskScheduler;
    using Intel.SBA.Common.Configuration;
    using Intel.SBA.Common;
    using ServiceManager.Common;
    using Utils;

    public class WindowsTaskSchedulerTask : HealthCenterTaskBase
    {
        /// <summary>
        /// StartBoundary strings are written and parsed in exactly this invariant-culture format,
        /// with no time zone part.
        /// </summary>
        protected const string TaskSchedulerDateTimeFormat = "yyyy-MM-ddTHH:mm:ss";
        private const uint TaskSchedulerNotRunning = 0x80041315;
        private const uint FileAlreadyExists = 0x800700B7;
        /// <summary>
        /// LastTaskResult value that Running compares against to detect a task that is still
        /// running.
        /// </summary>
        private const uint WindowsTaskSchedulerLastTaskResultTaskIsCurrentlyRunning = 0x00041301;
        private readonly TaskSchedulerClass _taskSchedulerClass;
        private IRegisteredTask _task;
        private string _actionPath;
        private string _actionArguments;
        private WindowsEventLogWatcher _windowsEventLogWatcher;
        /// <summary>
        /// Static, so watcher start, stop and disposal are serialized across every instance, not
        /// only this one.
        /// </summary>
        private static readonly object _locker = new object();
        private bool _disposed;
        private FileSystemWatcher _fileSystemWatcher;
        /// <summary>
        /// Debounce window for file events: OnChanged raises at most one update per second.
        /// </summary>
        private System.TimeSpan _minTimeBetweenFileChanged = new System.TimeSpan(0, 0, 1);
        private System.DateTime _lastTimeFileChanged = DateTime.MinValue;

        /// <summary>
        /// Schedule read back from a registered task's first trigger, compared field by field in
        /// IsConfigurationConsistent.
        /// </summary>
        public struct ScheduledData
        {
            /// <summary>
            /// Reads only the first trigger. With no task, definition or triggers it returns a
            /// default struct. A trigger of another type, or one not implementing the matching
            /// interface, fills in only the hour and minutes.
            /// </summary>
            public static ScheduledData FromTask(IRegisteredTask task)
            {
                ScheduledData retVal = new ScheduledData();

                if (task != null && task.Definition != null && task.Definition.Triggers != null)
                {
                    var triggers = task.Definition.Triggers.GetEnumerator();
                    if (triggers.MoveNext())
                    {
                        var trigger = triggers.Current as ITrigger;
                        // Throws if the boundary is not exactly in TaskSchedulerDateTimeFormat;
                        // callers such as IsConfigurationConsistent catch that.
                        var startBoundary = DateTime.ParseExact(trigger.StartBoundary, TaskSchedulerDateTimeFormat, CultureInfo.InvariantCulture);
                        retVal.ScheduledTimeOfDay = startBoundary.Hour;
                        retVal.ScheduledTimeOfDayMinutes = startBoundary.Minute;

                        switch (trigger.Type)
                        {
                            case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY:
                                if (trigger is IDailyTrigger)
                                {
                                    retVal.ScheduledInterval = TaskFrequency.Daily;
                                }
                                break;
                            case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY:
                                if (trigger is IWeeklyTrigger)
                                {
                                    var weeklyTrigger = trigger as IWeeklyTrigger;
                                    // DaysOfWeek is a bit mask with Sunday as bit 0, so the base-2
                                    // log of a single-day mask gives back the day: 8 → 3 →
                                    // Wednesday. When several bits are set, the highest one wins.
                                    retVal.ScheduledDayOfWeek = (DayOfWeek) (int) Math.Log((double) weeklyTrigger.DaysOfWeek, 2);
                                    retVal.ScheduledInterval = TaskFrequency.Weekly;
                                }
                                break;
                            case _TASK_TRIGGER_TYPE2.TASK_TRIGGER_MONTHLY:
                                if (trigger is IMonthlyTrigger)
                                {
                                    IMonthlyTrigger monthly = trigger as IMonthlyTrigger;
                                    if (monthly.RunOnLastDayOfMonth)
                                        retVal.ScheduledInterval = TaskFrequency.LastDayOfTheMonth;
                                    else
                                    {
                                        retVal.ScheduledDayOfMonth = DayOfMonth(monthly);
                                        retVal.ScheduledInterval = TaskFrequency.Monthly;
                                    }
                                }
                                break;
                        }
                    }
                }

                return retVal;
            }

            public TaskFrequency ScheduledInterval { get; set; }
            public int ScheduledTimeOfDay { get; set; }
            public int ScheduledTimeOfDayMinutes { get; set; }
            public DayOfWeek ScheduledDayOfWeek { get; set; }
            public int ScheduledDayOfMonth { get; set; }
        }

        /// <summary>
        /// Connect with all-null arguments attaches to the local scheduler as the current user; a
        /// failure throws out of the constructor.
        /// </summary>
        public WindowsTaskSchedulerTask(TaskData taskData, ILogger logger)
            : base(taskData, logger)
        {
            _taskSchedulerClass = new TaskSchedulerClass();
            _taskSchedulerClass.Connect(null, null, null, null);
            _actionPath = taskData.ExecutionCommand;
            _actionArguments = taskData.ExecutionCommandArguments;
        }

        /// <summary>
        /// Only selected tasks get a file watcher, and a second call reuses the existing one.
        /// </summary>
        public override void StartFileSystemWatcher()
        {                
            if (TaskData.IsSelected)
            {
                CreateFileWatcher();
            }
        }

        public override bool Running
        {
            get
            {
                return (Task != null && Task.LastTaskResult == WindowsTaskSchedulerLastTaskResultTaskIsCurrentlyRunning);
            }
        }

        /// <summary>
        /// Any time before 1 January 1900 is treated as never run and returned as MinValue, which
        /// State and IsIncomplete test for. If the task is missing, Task is null, the access
        /// throws, and the catch also returns MinValue.
        /// </summary>
        public override DateTime LastTimeTaskRun
        {
            get
            {
                try
                {
                    var lastRunTime = Task.LastRunTime;
                    if(lastRunTime.CompareTo(new DateTime(1900, 1, 1)) < 0)
                    {
                        lastRunTime = DateTime.MinValue;
                    }
                    return lastRunTime;
                }
                catch (Exception e)
                {
                    Logger.Warning(e);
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
                    return Task == null ? DateTime.MinValue : Task.NextRunTime;
                }
                catch (Exception e)
                {
                    Logger.Warning(e);
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// True only when the registered task is enabled, its actions match, and it has a trigger
        /// on TimeOfDay's hour with zero minutes. That first trigger must be enabled and match
        /// TaskFrequency, and the principal's run level must equal TaskRunLevel. Monthly and
        /// last-day-of-month tasks are consistent only while not selected. A missing task, an
        /// unknown frequency or any exception gives false.
        /// </summary>
        public override bool IsConfigurationConsistent
        {
            get
            {
                try
                {
                    bool isConfigurationConsistent = true;

                    if (Task == null)
                    {
                        return false;
                    }

                    isConfigurationConsistent &= Task.Enabled;
                    isConfigurationConsistent &= IsActionConsistent;

                    if (Task.Definition.Triggers.Count == 0)
                    {
                        return false;
                    }

                    // Only the hour is compared with TimeOfDay; the scheduled minutes must be zero
                    // whatever TimeOfDay's minutes are.
                    isConfigurationConsistent &= TimeOfDay.Hours == ScheduledTaskData.ScheduledTimeOfDay;
                    isConfigurationConsistent &= ScheduledTaskData.ScheduledTimeOfDayMinutes == 0;

                    foreach (ITrigger definitionTrigger in Task.Definition.Triggers)
                    {
                        switch (TaskFrequency)
                        {
                            case TaskFrequency.Daily:
                                var dailyTrigger = definitionTrigger as IDailyTrigger;
                                isConfigurationConsistent &= (ScheduledTaskData.ScheduledInterval == TaskFrequency.Daily);
                                isConfigurationConsistent &= (dailyTrigger != null && dailyTrigger.DaysInterval == 1);
                                break;
                            case TaskFrequency.Weekly:
                                var weeklyTrigger = definitionTrigger as IWeeklyTrigger;
                                isConfigurationConsistent &= (ScheduledTaskData.ScheduledInterval == TaskFrequency.Weekly);
                                isConfigurationConsistent &= (weeklyTrigger != null && weeklyTrigger.WeeksInterval == 1);
                                // Expects the same single-day mask that ScheduleTask writes:
                                // Wednesday (3) gives 1 << 3 = 8.
                                isConfigurationConsistent &= (weeklyTrigger != null && weeklyTrigger.DaysOfWeek == (1 << (int)DayOfWeek));
                                break;
                            case TaskFrequency.Monthly:
                                isConfigurationConsistent &= !IsSelected;
                                isConfigurationConsistent &= (ScheduledTaskData.ScheduledInterval == TaskFrequency.Monthly);
                                isConfigurationConsistent &= (ScheduledTaskData.ScheduledDayOfMonth == TaskData.DayOfMonth);
                                break;
                            case TaskFrequency.LastDayOfTheMonth:
                                isConfigurationConsistent &= !IsSelected;
                                isConfigurationConsistent &= (ScheduledTaskData.ScheduledInterval == TaskFrequency.LastDayOfTheMonth);
                                break;
                            default:
                                isConfigurationConsistent = false;
                                break;
                        }

                        isConfigurationConsistent &= definitionTrigger.Enabled;

                        // Only the first trigger is examined.
                        break;
                    }

                    isConfigurationConsistent &= TaskRunLevel == Task.Definition.Principal.RunLevel;

                    return isConfigurationConsistent;
                }
                catch (Exception e)
                {
                    Logger.Warning(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Lets the task wake the machine and start or keep running on battery power on
        /// connected-standby platforms.
        /// </summary>
        private void configureForConnectedStandby(ITaskDefinition td)
        {
            td.Settings.WakeToRun = true;
            td.Settings.StopIfGoingOnBatteries = false;
            td.Settings.DisallowStartIfOnBatteries = false;
        }

        /// <summary>
        /// Starts the task at once, passes ActionArguments as the run parameter and ignores the
        /// task's constraints. Failures are logged through SbaLogger and reported as false.
        /// </summary>
        public override bool Run()
        {
            try
            {
                Task.RunEx(ActionArguments, (int)_TASK_RUN_FLAGS.TASK_RUN_IGNORE_CONSTRAINTS, 0, null);
                return true;
            }
            catch (Exception ex)
            {
                SbaLogger.Instance.Error("Unable to run task " + TaskName);
                SbaLogger.Instance.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// For UponBoot, removes the registered task (a missing one is fine) and registers nothing.
        /// Otherwise it builds a hidden definition with the configured run level and a trigger
        /// starting today at TimeOfDay. It then registers the definition as System, creating or
        /// replacing the task. Only Daily and Weekly triggers are built; any other frequency throws
        /// before registration, so the existing task stays as it was.
        /// </summary>
        public override void ScheduleTask()
        {
            if (TaskData.TaskFrequency == TaskFrequency.UponBoot)
            {
                try
                {
                    TaskFolder.DeleteTask(TaskName, 0);
                }
                catch (FileNotFoundException)
                {
                    // No task to delete, so everything is all set
                }
                return;
            }

            if (string.IsNullOrEmpty(ActionPath))
            {
                throw new ArgumentNullException("ExecutionCommand");
            }

            ITaskDefinition td = _taskSchedulerClass.NewTask(0);
            td.Settings.Hidden = true;
            td.Principal.RunLevel = TaskRunLevel;
            td.RegistrationInfo.Author = GlobalApplicationInfo.ProductName;
            td.RegistrationInfo.Description = string.Format(LocalizedMessages.GetMessage(MessagesId.HealthCenterTaskSchedulerTasksDescription), GlobalApplicationInfo.ProductName);
            if (PlatformFeatureManager.Instance.HasFeature(PlatformFeature.ConnectedStandby))
            {
                configureForConnectedStandby(td);
            }

            // Today's date plus TimeOfDay: a TimeOfDay of 02:00 gives today at 02:00:00 in the
            // scheduler's format.
            var startTime =
                new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).Add(TimeOfDay).ToString(
                    TaskSchedulerDateTimeFormat, CultureInfo.InvariantCulture);

            switch (TaskFrequency)
            {
                case TaskFrequency.Daily:
                    IDailyTrigger daily = td.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY) as IDailyTrigger;
                    daily.StartBoundary = startTime;
                    daily.DaysInterval = 1;
                    break;
                case TaskFrequency.Weekly:
                    IWeeklyTrigger weekly = td.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY) as IWeeklyTrigger;
                    weekly.StartBoundary = startTime;
                    weekly.WeeksInterval = 1;
                    weekly.DaysOfWeek = (short)(1 << (int)DayOfWeek);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("TaskFrequency");
            }

            var action = td.Actions.Create(_TASK_ACTION_TYPE.TASK_ACTION_EXEC) as IExecAction;
            // The path is quoted so that a path with spaces stays one token; IsActionConsistent
            // accepts either the quoted or the bare form.
            action.Path = "\"" + ActionPath + "\"";
            action.Arguments = ActionArguments;

            // Stores the returned registration, but the Task getter fetches the task by name again
            // on its next read.
            Task = TaskFolder.RegisterTaskDefinition(TaskName, td, (int)_TASK_CREATION.TASK_CREATE_OR_UPDATE, "System", null,
                _TASK_LOGON_TYPE.TASK_LOGON_SERVICE_ACCOUNT, "");
        }

        /// <summary>
        /// Registers a disabled daily placeholder only when no task named TaskName exists, so an
        /// existing task is not overwritten here. Its start is the current moment. Because it is
        /// disabled, IsConfigurationConsistent reports it as inconsistent until ScheduleTask
        /// replaces it.
        /// </summary>
        public override void CreateAsDisabledIfTaskNotExist()
        {
            if (Task != null)
            {
                return;
            }
            ITaskDefinition td = _taskSchedulerClass.NewTask(0);
            td.Settings.Hidden = true;
            td.Settings.Enabled = false;
            td.Principal.RunLevel = TaskRunLevel;
            td.RegistrationInfo.Author = GlobalApplicationInfo.ProductName;
            if (PlatformFeatureManager.Instance.HasFeature(PlatformFeature.ConnectedStandby))
            {
                configureForConnectedStandby(td);
            }
            var startTime = DateTime.Now.ToString(TaskSchedulerDateTimeFormat, CultureInfo.InvariantCulture);
            var daily = td.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY) as IDailyTrigger;
            daily.StartBoundary = startTime;
            daily.DaysInterval = 1;
            var action = td.Actions.Create(_TASK_ACTION_TYPE.TASK_ACTION_EXEC) as IExecAction;
            action.Path = "\"" + ActionPath + "\"";
            action.Arguments = ActionArguments;

            Task = TaskFolder.RegisterTaskDefinition(TaskName, td, (int)_TASK_CREATION.TASK_CREATE_OR_UPDATE, "System", null, _TASK_LOGON_TYPE.TASK_LOGON_SERVICE_ACCOUNT, "");
        }

        /// <summary>
        /// Tightens a Successful base result: if the task has actually run and its last result code
        /// is nonzero, it becomes Failed or Missed depending on TaskFailed. The running code is
        /// nonzero too, but the base already returns Running before reaching Successful. A null
        /// task throws here and is reported as NotConfigured.
        /// </summary>
        public override TaskStatus State
        {
            get
            {
                try
                {
                    TaskStatus status = base.State;

                    if (status == TaskStatus.Successful &&
                        Task.LastTaskResult != 0 &&
                        LastTimeTaskRun != DateTime.MinValue)
                    {
                        return TaskFailed ? TaskStatus.Failed : TaskStatus.Missed;
                    }

                    return status;
                }
                catch (Exception e)
                {
                    Logger.Warning(e);
                    return TaskStatus.NotConfigured;
                }
            }
        }

        public override bool IsIncomplete
        {
            get
            {
                // A nonzero result from a real run of a registered task also makes it incomplete.
                return base.IsIncomplete || (Task != null && Task.LastTaskResult != 0 && LastTimeTaskRun != DateTime.MinValue);
            }
        }

        protected virtual string TaskName
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Rooted at the scheduler's top folder by prefixing a backslash to the configured folder
        /// name.
        /// </summary>
        protected virtual string TaskFolderPath
        {
            get
            {
                return @"\" + LocalizedMessages.GetMessage(NonLocalizedMessagesId.TaskFolderPath);
            }
        }

        /// <summary>
        /// Least-privilege run level. It is written into new definitions and must match for
        /// IsConfigurationConsistent to hold; derived types may override it.
        /// </summary>
        protected virtual _TASK_RUNLEVEL TaskRunLevel
        {
            get
            {
                return _TASK_RUNLEVEL.TASK_RUNLEVEL_LUA;
            }
        }

        /// <summary>
        /// Looks up the product folder and handles two failures. If the scheduler service is not
        /// running, it starts the service and retries. If the folder does not exist (IOException),
        /// it creates it under the root. A failed retry or creation is caught by the outer
        /// handlers, which start the service or log support info. Those cases and other COM error
        /// codes fall through to a last GetFolder call, whose exception reaches the caller.
        /// </summary>
        protected ITaskFolder TaskFolder
        {
            get
            {
                try
                {
                    try
                    {
                        return _taskSchedulerClass.GetFolder(TaskFolderPath);
                    }
                    catch (ExternalException ee)
                    {
                        if (ee.ErrorCode == unchecked((int)TaskSchedulerNotRunning))
                        {
                            //Start the windows task scheduler service and retry
                            WindowsServiceAPIs.StartService(WindowsServiceAPIs.TaskSchedulerServiceName);
                            return _taskSchedulerClass.GetFolder(TaskFolderPath);
                        }
                    }
                    catch (IOException)
                    {
                        // folder is not exists, try to create it
                        return _taskSchedulerClass.GetFolder(@"\").CreateFolder(TaskFolderPath);
                    }
                }
                catch (ExternalException ee)
                {
                    if (ee.ErrorCode == unchecked((int)TaskSchedulerNotRunning))
                    {
                        WindowsServiceAPIs.StartService(WindowsServiceAPIs.TaskSchedulerServiceName);
                    }
                }
                catch (Exception)
                {
                    Logger.SupportInfo(String.Format(SupportInfo.GetTaskFolderPathFails, TaskFolderPath));
                }
                return _taskSchedulerClass.GetFolder(TaskFolderPath); //Fallback
            }
        }

        /// <summary>
        /// Asks the scheduler for TaskName on every read, so it reflects the current registration,
        /// and any failure, including a missing task, gives null. Code that reads Task several
        /// times makes several scheduler calls.
        /// </summary>
        protected IRegisteredTask Task
        {
            get
            {
                try
                {
                    _task = TaskFolder.GetTask(TaskName);
                }
                catch (Exception)
                {
                    return null;
                }
                return _task;
            }
            set { _task = value; }
        }

        public virtual string ActionPath
        {
            get { return _actionPath; }
            set { _actionPath = value; }
        }

        public virtual string ActionArguments
        {
            get { return _actionArguments; }
            set { _actionArguments = value; }
        }

        public override bool Enabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Replaces any existing event log watcher with one whose XPath filter matches events whose
        /// TaskName equals the folder path, a backslash and TaskName. It raises TaskUpdateEvent
        /// with Name for each match. The lock is reentrant, so calling StopWatchingForUpdates
        /// inside it does not block.
        /// </summary>
        public override void StartWatchingForUpdates()
        {
            lock (_locker)
            {
                StopWatchingForUpdates();
                _windowsEventLogWatcher = new WindowsEventLogWatcher();
                _windowsEventLogWatcher.StartWatchingForUpdates("Microsoft-Windows-TaskScheduler/Operational",
                    "*[EventData/Data[@Name=\"TaskName\"]=\"" + TaskFolderPath + @"\" + TaskName + "\"]",
                    (o, args) =>
                    {
                        if (TaskUpdateEvent != null)
                        {
                            TaskUpdateEvent.Invoke(Name);
                        }
                    });
            }
        }

        public override void StopWatchingForUpdates()
        {
            lock (_locker)
            {
                if (_windowsEventLogWatcher == null)
                {
                    return;
                }
                _windowsEventLogWatcher.StopWatchingForUpdates();
                _windowsEventLogWatcher = null;
            }
        }

        /// <summary>
        /// Under the shared lock, stops the event log watcher and disposes the file watcher only on
        /// explicit disposal; the finalizer path skips managed cleanup. The base method is called
        /// in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            lock (_locker)
            {
                if (!_disposed)
                {
                    if (disposing)
                    {
                        StopWatchingForUpdates();

                        if (_fileSystemWatcher != null)
                        {
                            _fileSystemWatcher.Dispose();
                            _fileSystemWatcher = null;
                        }

                        if (_windowsEventLogWatcher != null)
                        {
                            _windowsEventLogWatcher.Dispose();
                            _windowsEventLogWatcher = null;
                        }
                    }

                    _disposed = true;
                }


                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Builds a new snapshot from a new Task fetch each time it is read.
        /// </summary>
        public ScheduledData ScheduledTaskData
        {
            get
            {
                return ScheduledData.FromTask(Task);
            }
        }

        /// <summary>
        /// DaysOfMonth is a bit mask with day 1 as bit 0: the mask 1 &lt;&lt; 14 gives a base-2 log
        /// of 14, and adding one gives day 15.
        /// </summary>
        protected static int DayOfMonth(IMonthlyTrigger monthlyTrigger)
        {
            return (int)Math.Log(monthlyTrigger.DaysOfMonth, 2) + 1;
        }

        /// <summary>
        /// Records the executable's current signature details in TaskData as the baseline for later
        /// CheckTaskSignature calls.
        /// </summary>
        public override void SaveTaskSignDetails()
        {
            TaskData.FileCertInfoObject = AuthenticDlls.GetFileSignature(ActionPath);
        }

        /// <summary>
        /// With no stored record, or one whose file did not exist, it records the current signature
        /// and returns true. For a record marked signed, it compares the current signature with it:
        /// a mismatch disables the registered task, and a match after an earlier mismatch
        /// re-enables it. The IsCompromised flag stored here is what makes the base State report
        /// Corrupted. Unsigned records return true without a check, and any exception is logged and
        /// gives false.
        /// </summary>
        public override bool CheckTaskSignature()
        {
            try
            {
                if (TaskData.FileCertInfoObject == null || !TaskData.FileCertInfoObject.FileExist)
                {
                    // set the file signature of the task.
                    SaveTaskSignDetails();
                    return true;
                }

                if (TaskData.FileCertInfoObject.IsSign)
                {
                    var sigResults = AuthenticDlls.GetFileSignature(ActionPath);
                    bool isCompromised = !sigResults.IsSignaturePartiallyEqualAndUpdate(TaskData.FileCertInfoObject);
                    
                    if (isCompromised)
                    {
                        Task.Enabled = false;
                    }
                    else if (TaskData.FileCertInfoObject.IsCompromised)
                    {
                        Task.Enabled = true;
                    }
                    TaskData.FileCertInfoObject.IsCompromised = isCompromised;

                    return !isCompromised;
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.Warning(e);
                return false;
            }
        }

        /// <summary>
        /// Expands environment variables in ActionPath, then watches its directory, filtered to its
        /// file name, for write and creation-time changes. Changes, creations and deletions go
        /// through the debounced OnChanged, while renames raise at once. Failures, such as a
        /// missing directory, are logged as warnings.
        /// </summary>
        private void CreateFileWatcher()
        {
            try
            {
                if (_fileSystemWatcher == null)
                {
                    _fileSystemWatcher = new FileSystemWatcher();
                    var fileName = Environment.ExpandEnvironmentVariables(ActionPath);
                    var filter = Path.GetFileName(fileName);
                    var directory = Path.GetDirectoryName(fileName);

                    _fileSystemWatcher.Path = directory;
                    _fileSystemWatcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.CreationTime;
                    _fileSystemWatcher.Filter = filter;
                    _fileSystemWatcher.Changed += new FileSystemEventHandler(OnChanged);
                    _fileSystemWatcher.Created += new FileSystemEventHandler(OnChanged);
                    _fileSystemWatcher.Deleted += new FileSystemEventHandler(OnChanged);
                    _fileSystemWatcher.Renamed += new RenamedEventHandler(OnRenamed);
                    _fileSystemWatcher.EnableRaisingEvents = true;
                   
                }
            }
            catch (Exception e)
            {
                Logger.Warning("Could not create a file system watcher for the task " + TaskName);
                Logger.Warning(e);
            }
        }

        /// <summary>
        /// Drops events that arrive within one second of the last raised one: events at 0 ms and
        /// 400 ms raise once, and one at 1.2 s raises again. The timestamp moves only when an event
        /// is raised.
        /// </summary>
        private void OnChanged(object source, FileSystemEventArgs e)
        {
            if (TaskUpdateEvent != null && (DateTime.Now - _lastTimeFileChanged > _minTimeBetweenFileChanged))
            {
                TaskUpdateEvent.Invoke(Name);
                _lastTimeFileChanged = DateTime.Now;
            }
        }

        private void OnRenamed(object source, RenamedEventArgs e)
        {
            if (TaskUpdateEvent != null)
            {
                TaskUpdateEvent.Invoke(Name);
            }
        }

        /// <summary>
        /// Every registered action must carry ActionArguments, with null and empty treated as
        /// equal, and must have ActionPath as its path, either bare or in the quotes ScheduleTask
        /// adds. Example: an ActionPath of C:\Tools\scan.exe matches a stored path of
        /// "C:\Tools\scan.exe". A task with no actions passes.
        /// </summary>
        protected virtual bool IsActionConsistent
        {
            get
            {
                var isConfigurationConsistent = true;
                foreach (IExecAction action in Task.Definition.Actions)
                {
                    if (action.Type.Equals(typeof(IExecAction)))
                    {
                        break;
                    }
                    isConfigurationConsistent &=
                        ((String.IsNullOrEmpty(action.Arguments) && String.IsNullOrEmpty(ActionArguments)) ||
                         (action.Arguments != null && action.Arguments.Equals(ActionArguments))) &&
                        (action.Path != null && (action.Path.Equals(ActionPath) || action.Path.Equals("\"" + ActionPath + "\"")));
                }
                return isConfigurationConsistent;
            }
        }
    }  
}
