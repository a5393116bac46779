/*
 * Schedules a Windows task whose program path is resolved against the running assembly's folder,
 * gives one known task result code its own localized error text, and requests the highest run
 * level.
 */
using System.IO;
using System.Reflection;

using Intel.SBA.Utils;

namespace Intel.SBA.PCHealthCenter.Common
{
    internal class ServiceToolsTask : WindowsTaskSchedulerTask
    {
        private const int FirefoxIsUpError = 0x0F18EF08;
        /// <summary>
        /// Computed once per process from the first module of the executing assembly.
        /// </summary>
        private static readonly string ServiceExecutablePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

        public ServiceToolsTask(TaskData taskData,
            ILogger logger)
            : base(taskData, logger)
        {
        }

        public override string ActionPath
        {
            // If the base path is already rooted, Path.Combine returns it unchanged.
            get { return Path.Combine(ServiceExecutablePath, base.ActionPath); }
        }

        public override string LastError
        {
            get
            {
                string error;
                // Every other result code falls back to the base class message.
                switch (Task.LastTaskResult)
                {
                    case FirefoxIsUpError:
                        {
                            error = LocalizedMessages.GetMessage(MessagesId.FirefoxIsUpError);
                        }
                        break;
                    default:
                        {
                            error = base.LastError;
                        }
                        break;
                }
                return error;
            }
        }

        protected override TaskScheduler._TASK_RUNLEVEL TaskRunLevel
        {
            // The task runs with the highest privileges its account allows.
            get { return TaskScheduler._TASK_RUNLEVEL.TASK_RUNLEVEL_HIGHEST; }
        }
    }
}
