using System;
using System.ServiceProcess;

namespace Intel.SBA.Utils
{
    /// <summary>
    /// Windows service control the task classes need.
    /// </summary>
    public static class WindowsServiceAPIs
    {
        /// <summary>
        /// The Windows Task Scheduler service.
        /// </summary>
        public const string TaskSchedulerServiceName = "Schedule";

        /// <summary>
        /// Starts the service unless it runs already, and waits up to a minute for it.
        /// </summary>
        public static void StartService(string serviceName)
        {
            using (var controller = new ServiceController(serviceName))
            {
                if (controller.Status != ServiceControllerStatus.Running)
                {
                    controller.Start();
                    controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMinutes(1));
                }
            }
        }
    }
}
