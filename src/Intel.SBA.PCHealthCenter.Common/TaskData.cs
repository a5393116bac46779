using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Intel.SBA.Common.Configuration;
using System.Reflection;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.Utils;
using Intel.SBA.Security.Authenticode;
using Intel.SBA.IsvSdk.Common;

namespace Intel.SBA.PCHealthCenter.Common
{
    /// <summary>
    /// Properties for task configuration files.
    /// Each task configuration file includes the scheduling information as well as the task wrapper properties
    /// </summary>
    public class TaskData
    {
#region Private

        /// <summary>
        /// Upper bounds enforced by the setters below. MaxArgumentLength covers both the command
        /// and its arguments.
        /// </summary>
        private const int MaxNameLength = 256;
        private const int MaxArgumentLength = 1024;

        /// <summary>
        /// Default task name
        /// </summary>
        private string _name;

        /// <summary>
        /// Default task type
        /// </summary>
        private TaskType _taskType;

        /// <summary>
        /// Default task frequency
        /// </summary>
        private TaskFrequency _taskFrequency;

        /// <summary>
        /// Default command to run when task triggered
        /// </summary>
        private string _executionCommand;

        /// <summary>
        /// Default arguments to use when executing the command
        /// </summary>
        private string _executionCommandArguments;

        /// <summary>
        /// Sundays, mondays, etc
        /// </summary>
        private DayOfWeek _dayOfWeek;
#endregion


#region Public

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets the name of the task
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                // Null, empty and anything over 256 characters throw, so a stored name is 1 to 256
                // characters long. A new instance still has a null name until this is set.
                if (string.IsNullOrEmpty(value) || value.Length > MaxNameLength)
                {
                    throw new ArgumentOutOfRangeException("Name");
                }

                _name = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the task
        /// </summary>
        public TaskType TaskType
        {
            get { return _taskType; }
            set
            {
                // Enum.IsDefined rejects integers cast to the enum that match no named member,
                // such as (TaskType)999, so only declared task types are stored.
                if (Enum.IsDefined(typeof(TaskType), value) == false)
                {
                    throw new ArgumentOutOfRangeException("TaskType");
                }

                _taskType = value;
            }
        }

        /// <summary>
        /// Gets or sets the file cert info object.
        /// </summary>
        /// <value>
        /// The file cert info object.
        /// </value>
        public FileCertInfo FileCertInfoObject { get; set; }

        /// <summary>
        /// Gets or sets the task frequency
        /// </summary>
        public TaskFrequency TaskFrequency
        {
            get { return _taskFrequency; }
            set
            {
                // Same rule as TaskType: only declared frequencies are accepted.
                if (Enum.IsDefined(typeof(TaskFrequency), value) == false)
                {
                    throw new ArgumentOutOfRangeException("TaskFrequency");
                }
                

                _taskFrequency = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the command to run when the task is triggered
        /// </summary>
        public string ExecutionCommand
        {
            get
            {
                return _executionCommand;
            }
            set
            {
                // Null and empty are allowed here. Only a length over 1024 characters throws.
                if (value != null && value.Length > MaxArgumentLength)
                {
                    throw new ArgumentOutOfRangeException("ExecutionCommand");
                }

                _executionCommand = value;
            }
        }

        /// <summary>
        /// Gets or sets the arguments to use when executing the command
        /// </summary>
        public string ExecutionCommandArguments
        {
            get
            {
                return _executionCommandArguments;
            }
            set
            {
                // Same rule as ExecutionCommand: null is allowed and only a length over 1024
                // throws.
                if (value != null && value.Length > MaxArgumentLength)
                {
                    throw new ArgumentOutOfRangeException("ExecutionCommandArguments");
                }
                
                _executionCommandArguments = value;
                
            }
        }

        /// <summary>
        /// Gets or sets last known succesfull run.
        /// </summary>
        /// <value>
        /// The last known succesfull run.
        /// </value>
        public DateTime LastKnownSuccesfullRun { get; set; }

        /// <summary>
        /// Gets or sets last time a failed run warning was popped to user
        /// </summary>
        /// <value>
        /// The last unsucesfull warning.
        /// </value>
        public DateTime LastUnsucesfullWarning { get; set; }

        /// <summary>
        /// Gets or sets the task scheduling setting date. If the task scheduling changed after the task last time ran its shown as needed to run again.
        /// </summary>
        /// <value>
        /// The task scheduling setting date.
        /// </value>
        public DateTime TaskSchedulingSettingDate { get; set; }

        /// <summary>
        /// Gets or sets the time of day hour.
        /// </summary>
        /// <value>
        /// The time of day hour.
        /// </value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int TimeOfDayHour
        {
            // This is the serialized form of TimeOfDay, which carries XmlIgnore. Only whole hours
            // are read, so a TimeOfDay of 14:30 reads back as 14.
            get { return this.TimeOfDay.Hours; }
            set
            {
                // Accepts 0 to 23. Setting it replaces TimeOfDay entirely and drops any minutes or
                // seconds, so setting 7 gives 07:00:00.
                if (value < 0 || value > 23)
                {
                    throw new ArgumentOutOfRangeException("TimeOfDayHour");
                }

                this.TimeOfDay = TimeSpan.FromHours(value);
            }
        }

        /// <summary>
        /// Gets or sets the time of day. 
        /// This does not serialize to maintain backward compatibility with previous versions which also supported minutes and seconds.
        /// Refer to the TimeOfDayHour property.
        /// </summary>
        /// <value>
        /// The time of day.
        /// </value>
        [XmlIgnore]
        public TimeSpan TimeOfDay { get; set; }

        /// <summary>
        /// Gets or sets the day of week.
        /// </summary>
        /// <value>
        /// The day of week.
        /// </value>
        public DayOfWeek DayOfWeek
        {
            get { return _dayOfWeek; }
            set
            {
                // Only Sunday (0) through Saturday (6) are accepted. Weekly schedules rely on this
                // range for their bit masks and day offsets.
                if (Enum.IsDefined(typeof(DayOfWeek), value) == false)
                {
                    throw new ArgumentOutOfRangeException("DayOfWeek");
                }
                _dayOfWeek = value;
            }
        }

        /// <summary>
        /// Gets or sets the day of month.
        /// </summary>
        /// <value>
        /// The day of month.
        /// </value>
        public int DayOfMonth { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TaskData"/> is ignore.
        /// </summary>
        /// <value>
        ///   <c>true</c> if ignore; otherwise, <c>false</c>.
        /// </value>
        public bool Ignore { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [ignore task misconfiguration].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ignore task misconfiguration]; otherwise, <c>false</c>.
        /// </value>
        public bool IgnoreMisconfiguration { get; set; }
        
         /// <summary>
        /// Gets or sets a value indicating whether [ignore task failure].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ignore task failure]; otherwise, <c>false</c>.
        /// </value>
        public bool IgnoreFailure { get; set; }

        /// <summary>
        /// Gets or sets the ignore until date.
        /// </summary>
        /// <value>
        /// The ignore until date.
        /// </value>
        public DateTime IgnoreNextTimeScheduled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [task failed error message was sent].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [task failed error message was sent]; otherwise, <c>false</c>.
        /// </value>
        public bool TaskFailedErrorMessageWasSent { get; set; }
        
        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>
        /// The GUID.
        /// </value>
        public string Guid { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether [ignore incomplete].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ignore incomplete]; otherwise, <c>false</c>.
        /// </value>
        public bool IgnoreIncomplete { get; set; }

        /// <summary>
        /// Gets or sets the ignore date.
        /// </summary>
        /// <value>
        /// The ignore date.
        /// </value>
        public DateTime IgnoreDate { get; set; }

#endregion


    }
}
