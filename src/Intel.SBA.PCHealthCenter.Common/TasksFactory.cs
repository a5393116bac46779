/*
 * Turns a TaskData record into the matching task object by switching on its TaskType, and each
 * concrete task receives the same TaskData and logger. A type with no case here makes GetTask
 * throw ArgumentException with a localized message naming the application and the type.
 */
using System;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.Utils;
using Intel.SBA.Common.Configuration;

namespace Intel.SBA.PCHealthCenter.Common
{
    internal class TasksFactory
    {
        internal static HealthCenterTaskBase GetTask(TaskData taskData, ILogger logger)
        {
            switch (taskData.TaskType)
            {
                case TaskType.WindowsUpdate:
                    return new WindowsUpdateTask(taskData, logger);
                case TaskType.WindowsMaintenance:
                    return new WindowsMaintenaceTask(taskData, logger);
                case TaskType.WindowsTaskScheduler:
                    return new WindowsTaskSchedulerTask(taskData, logger);
                case TaskType.ServiceTools:
                    return new ServiceToolsTask(taskData, logger);
                case TaskType.DiskDefrag:
                    return new DiskDefragTask(taskData, logger);
                case TaskType.WindowsBackupAndRestore:
                    return new WindowsBackupRestoreTask(taskData, logger);
                // Reached for any TaskType value that has no case above, including defined values
                // the TaskData setter accepts, so a new TaskType needs a case here too.
                default:
                    var errormessage = LocalizedMessages.GetMessage(MessagesId.InvalidHealthCenterTaskTypeFormattedMessage);
                    var message = String.Format(errormessage, GlobalApplicationInfo.PcHealthAppName, taskData.TaskType);
                    throw new ArgumentException(message);
            }
        }
    }

}
