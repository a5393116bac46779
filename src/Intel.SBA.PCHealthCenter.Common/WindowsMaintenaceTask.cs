using System;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.Utils;
using System.Globalization;
using Intel.SBA.Common.Configuration;

namespace Intel.SBA.PCHealthCenter.Common
{
    /// <summary>
    /// Represents the Maintenance Windows task
    /// </summary>
    internal class WindowsMaintenaceTask : WindowsTaskSchedulerTask
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsMaintenaceTask"/> class.
        /// </summary>
        public WindowsMaintenaceTask(TaskData taskData, ILogger logger) : base (taskData, logger)                  
        {            
        }
        /// <summary>
        /// The override is empty, so this task is never watched for file changes.
        /// </summary>
        public override void StartFileSystemWatcher()
        {
            //This will not be watched for changes.
        }

        /// <summary>
        /// Gets the name of the task.
        /// </summary>
        /// <value>The name of the task.</value>
        protected override string TaskName
        {
            // Used as the registered task name inside TaskFolderPath, both for lookup and for
            // re-registration.
            get { return "Manual Maintenance"; }
        }

        /// <summary>
        /// Gets a value indicating whether this task is has configuration consistent.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is configuration consistent; otherwise, <c>false</c>.
        /// </value>        
        protected override bool IsActionConsistent
        {
            get { return true; }
        } 

        /// <summary>
        /// Gets the arguments of the task execution command. for some task this is not relevant as the task is localtask that runs from fixed location that is configured
        /// within the local machine registry
        /// </summary>
        /// <value>The action arguments.</value>
        public override string ActionArguments
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets or sets the path of the task execution command. for some task this is not relevant as the task is localtask that runs from fixed location that is configured
        /// within the local machine registry
        /// </summary>
        /// <value>The action path.</value>
        public override string ActionPath
        {
            get { return string.Empty; }
            // The setter still stores the value in the base class, but the getter always returns
            // an empty string.
            set { base.ActionPath = value; }
        }

        /// <summary>
        /// Schedules the task.
        /// </summary>
        public override void ScheduleTask()
        {
            // This edits the definition of an existing task and never creates one, so the task
            // must already be registered in TaskFolderPath.
            var registeredTask = TaskFolder.GetTask(TaskName);
            var definition = registeredTask.Definition;

            // Off only disables the task. Its triggers and battery settings are left as they were.
            if (this.TaskData.TaskFrequency == TaskFrequency.None)
            {
                definition.Settings.Enabled = false;
            }
            else
            {
                definition.Settings.Enabled = true;
                // Triggers are cleared so that exactly one trigger, built below, remains after
                // registration.
                definition.Triggers.Clear();
                definition.Settings.DisallowStartIfOnBatteries = true;
                definition.Settings.StopIfGoingOnBatteries = true;

                // Today's date at midnight plus TimeOfDay, for example today at 14:00. It is
                // formatted with the invariant culture so the text does not depend on the user's
                // locale.
                var startBoundary = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day)
                    .Add(TimeOfDay)
                    .ToString(TaskSchedulerDateTimeFormat, CultureInfo.InvariantCulture);

                // A frequency other than Daily or Weekly throws here, before
                // RegisterTaskDefinition, so the registered task stays unchanged.
                switch (TaskFrequency)
                {
                    case TaskFrequency.Daily:
                        var dailyTrigger = definition.Triggers.Create(TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY) as TaskScheduler.IDailyTrigger;
                        dailyTrigger.StartBoundary = startBoundary;
                        dailyTrigger.DaysInterval = 1;
                        break;
                    case TaskFrequency.Weekly:
                        var weeklyTrigger = definition.Triggers.Create(TaskScheduler._TASK_TRIGGER_TYPE2.TASK_TRIGGER_WEEKLY) as TaskScheduler.IWeeklyTrigger;
                        weeklyTrigger.StartBoundary = startBoundary;
                        weeklyTrigger.WeeksInterval = 1;
                        // Task Scheduler uses bit 0 for Sunday, which matches DayOfWeek numbering.
                        // Wednesday (3) gives 1 << 3 = 8.
                        weeklyTrigger.DaysOfWeek = (short)(1 << (int)DayOfWeek);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("TaskFrequency");
                }
            }

            // Create-or-update replaces the task in place, running under the System service
            // account.
            TaskFolder.RegisterTaskDefinition(TaskName, definition, (int)TaskScheduler._TASK_CREATION.TASK_CREATE_OR_UPDATE, "System", null, TaskScheduler._TASK_LOGON_TYPE.TASK_LOGON_SERVICE_ACCOUNT, "");
        }

        /// <summary>
        /// Checks the task signature.
        /// </summary>
        public override bool CheckTaskSignature()
        {
            // This task has no executable path, so the signature check always passes and
            // SaveTaskSignDetails stores nothing.
            return true;
        }

         /// <summary>
        /// Saves the task sign details.
        /// </summary>
        public override void SaveTaskSignDetails()
        {

            
        }

        /// <summary>
        /// Gets the task folder path.
        /// </summary>
        /// <value>The task folder path.</value>
        protected override string TaskFolderPath
        {
            get { return @"\Microsoft\Windows\TaskScheduler"; }
        }

        
    }
}
