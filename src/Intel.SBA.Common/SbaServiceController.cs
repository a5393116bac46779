using System;
using System.Collections;
using System.Diagnostics;
using System.ServiceProcess;
using Intel.SBA.Utils;
using Intel.SBA.ServiceManager.Common;
using System.Security;

namespace Intel.SBA.Common
{
    /// <summary>
    /// Wraps the service named by ServiceName; each call opens a fresh controller, so status is
    /// never cached.
    /// </summary>
    public class SbaServiceController
    {
        public static readonly string ServiceName = "intelsba";
        private const int StartServiceTimeoutInMinutes = 1;
        private const int ServiceStartRetries = 1;

        /// <summary>
        /// Returns true only once Running is reached within the timeout; a failed Start call is
        /// logged and the wait still runs, so a service starting by other means still counts.
        /// </summary>
        public static bool Start(int timeoutInMinutes)
        {
            try
            {
                var controller = new ServiceController(ServiceName);

                // Skipping Start while already starting avoids an exception from a second start
                // request.
                if (controller.Status != ServiceControllerStatus.Running &&
                    controller.Status != ServiceControllerStatus.StartPending)
                {
                    try
                    {
                        controller.Start();
                    }
                    catch (Exception e)
                    {
                        var srcName = LocalizedMessages.GetMessage(NonLocalizedMessagesId.ServiceEventLogName);
                        EventLog.WriteEntry(
                            srcName,
                            e.Message,
                            EventLogEntryType.Warning,
                            (int)MessagesId.Info);
                    }
                }

                // Throws on timeout, which the outer catch turns into false after logging.
                controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromMinutes(timeoutInMinutes));
                return true;
            }
            catch (Exception ex)
            {
                var srcName = LocalizedMessages.GetMessage(NonLocalizedMessagesId.ServiceEventLogName);
                EventLog.WriteEntry(
                    srcName,
                    ex.Message,
                    EventLogEntryType.Warning,
                    (int)MessagesId.Info);
            }
            return false;
        }

        public static bool IsStopped()
        {
            using (var controller = new ServiceController(ServiceName))
            {
                return controller.Status == ServiceControllerStatus.Stopped;
            }
        }

        public static bool IsStarted()
        {
            using (var controller = new ServiceController(ServiceName))
            {
                return controller.Status == ServiceControllerStatus.Running;
            }
        }

        /// <summary>
        /// Mirror of Start with the timeout in seconds; true only when Stopped is reached in time.
        /// </summary>
        public static bool Stop(int timeoutInSeconds)
        {
            try
            {
                var controller = new ServiceController(ServiceName);

                if (controller.Status != ServiceControllerStatus.Stopped &&
                    controller.Status != ServiceControllerStatus.StopPending)
                {
                    try
                    {
                        controller.Stop();
                    }
                    catch (Exception e)
                    {
                        var srcName = LocalizedMessages.GetMessage(NonLocalizedMessagesId.ServiceEventLogName);
                        EventLog.WriteEntry(
                            srcName,
                            e.Message,
                            EventLogEntryType.Warning,
                            (int)MessagesId.Info);
                    }
                }

                controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(timeoutInSeconds));
                return true;
            }
            catch (Exception ex)
            {
                var srcName = LocalizedMessages.GetMessage(NonLocalizedMessagesId.ServiceEventLogName);
                EventLog.WriteEntry(
                    srcName,
                    ex.Message,
                    EventLogEntryType.Warning,
                    (int)MessagesId.Info);
            }
            return false;
        }

        /// <summary>
        /// Helper metger that tries to execute action passed as parameter. If execution fails
        /// it tries to start service and if starting is successful th action is re-executed.
        /// This function returns after starting of the service without checking if it's actually running,
        /// so it is still proactive action and depends on the success/fail result of the action that's invoked.
        /// </summary>
        /// <param name="action"></param>
        public static void ServiceRestarter(Action action)
        {
            ServiceRestarter(() =>
                                 {
                                     action();
                                     return 0;
                                 });
        }

        /// <summary>
        /// Helper metger that tries to execute function passed as parameter. If execution fails (throws an exception)
        /// it tries to start service and if starting is successful function will be re-executed once.
        /// This function returns after starting of the service without checking if it's actually running,
        /// so it is still proactive action and depends on the success/fail result of the action that's invoked.
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        public static T ServiceRestarter<T>(Func<T> func)
        {
            var restart = ServiceStartRetries;
            do
            {
                try
                {
                    return func();
                }
                catch
                {
                    if (restart <= 0)
                        throw;
                    restart--;
                    Start(StartServiceTimeoutInMinutes);
                }
            } while (true);
        }
        /// <summary>
        /// Helper metger that tries to execute function passed as parameter. If execution fails (throws an exception or return null collection)
        /// it tries to start service and if starting is successful function will be re-executed once.
        /// This function returns after starting of the service without checking if it's actually running,
        /// so it is still proactive action and depends on the success/fail result of the action that's invoked.
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        public static T ServiceGetInstancesRestarter<T>(Func<T> func) where T: class, ICollection
        {
            var restart = ServiceStartRetries;
            do
            {
                try
                {
                    var ret = func();
                    if (ret == null || ret.Count == 0)
                    {
                        // restart starts at 1, so up to two start attempts happen on empty
                        // results; when Start fails and the counter has reached zero, a
                        // ManagementException is thrown.
                        if (restart >= 0)
                        {
                            restart--;
                            var res = Start(StartServiceTimeoutInMinutes);
                            if (!res && restart <= 0)
                            {
                                throw new System.Management.ManagementException("The service is not running.");
                            }
                            continue;
                        }
                    }
                    return ret;
                }
                catch
                {
                    if (restart <= 0)
                        throw;
                    restart--;
                    Start(StartServiceTimeoutInMinutes);
                }
            } while (true);
        }
    }
}
