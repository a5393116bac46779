/*
 * Defines the XML-serialisable records for monitored software and a MEF-exported client that reads
 * and writes the monitored software list and a timeout through WMI classes in the root\Intel_SBA
 * namespace. Each write builds method parameters on SBA_SoftwareMonitorManager inside a lambda and
 * hands it to SbaServiceController.ServiceRestarter. Each read passes a GetInstances call to
 * ServiceGetInstancesRestarter and converts the returned instances. Management errors map to
 * Status codes rather than escaping. A separate static helper classifies local processes and
 * services into SoftwareState, holding one shared lock per query.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.ServiceProcess;
using System.Xml.Serialization;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.ServiceManager.Common.WMI;
using Intel.SBA.Utils;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using Intel.SBA.Common;
using Intel.SBA.Common.Configuration;
using Intel.SBA.Security.Authenticode;
using Intel.SBA.IsvSdk.Common;

namespace Intel.SBA.SoftwareMonitor.Common
{
    /// <summary>
    /// One software entry as stored in SoftwareMonitorData. IsIntelApp has no XmlElement attribute,
    /// but as a public read/write property XmlSerializer still writes it under its own name.
    /// </summary>
    public class SoftwareData
    {
        [XmlElement("ExecutableName")]
        public string ExecutableName { get; set; }

        [XmlElement("GUID")]
        public Guid Guid { get; set; }

        [XmlElement("ExecutableType")]
        public SoftwareType ExecutableType { get; set; }

        [XmlElement("ApplicationName")]
        public string ApplicationName { get; set; }

        [XmlElement("InstallationRegistryKey")]
        public string InstallationRegistryKey { get; set; }

        [XmlElement("InstallationRegistryValue")]
        public string InstallationRegistryValue { get; set; }

        [XmlElement("Ignore")]
        public bool Ignore { get; set; }

        [XmlElement("PID")]
        public int Pid { get; set; }

        [XmlElement("FileCertInfoObject")]
        public FileCertInfo FileCertInfoObject { get; set; }

        public bool IsIntelApp { get; set; }
    }

    /// <summary>
    /// Entry exchanged with callers. SetMonitoredSoftwares sends only ExecutableName, Type,
    /// ApplicationName and Guid, and GetMonitoredSoftwares fills everything except Guid and
    /// IsTaskRecommended.
    /// </summary>
    public class Software
    {
        public String ExecutableName { get; set; }
        public String ApplicationName { get; set; }
        public Guid Guid { get; set; }
        public SoftwareType Type { get; set; }
        public SoftwareState State { get; set; }
        public bool IsTaskRecommended { get; set; }
        public Boolean? IsSelected { get; set; }
        public bool Ignore { get; set; }
    }

    /// <summary>
    /// Groups a software list with alert settings (whether alerts are configured and the
    /// SendMailFrequency interval) and a configured flag.
    /// </summary>
    internal class SoftwareMonitorConfiguration
    {
        public IEnumerable<Software> Items { get; set; }
        public bool ConfiguredAlerts { get; set; }
        public SendMailFrequency AlertInterval { get; set; }
        public bool IsConfigured { get; set; }
    }

    /// <summary>
    /// Root object for XML persistence of the monitor settings and the per-software records.
    /// </summary>
    public class SoftwareMonitorData
    {
        public SoftwareMonitorData()
        {
            // Default timeout of 12 is used when a deserialised document has no Timeout element.
            this.Timeout = 12;
            // Creating the list here matters because SoftwareData has no setter, so XmlSerializer
            // fills this existing list by adding items rather than assigning a new one.
            this._softwareData = new List<SoftwareData>();
        }

        [XmlElement("Configured")]
        public bool Configured { get; set; }

        [XmlElement("FileHistoryConfigured")]
        public bool FileHistoryConfigured { get; set; }

        [XmlElement("Timeout")]
        public ushort Timeout { get; set; }

        private List<SoftwareData> _softwareData = null;
        [XmlElement("SoftwareData")]
        public List<SoftwareData> SoftwareData
        {
            get{ return _softwareData; }
        }
    }

    /// <summary>
    /// Exported through MEF so that importers of ISoftwareMonitor receive this implementation.
    /// </summary>
    [Export(typeof(ISoftwareMonitor))]
    public class SoftwareMonitorImpl : ISoftwareMonitor
    {
        public static readonly Guid ApplicationId = GlobalApplicationInfo.SwMonitorGuid;
        public static readonly Guid BackupGuid = GlobalApplicationInfo.BackupRecoverGuid;

        /// <summary>
        /// The lambda writes returnValue, which is read after ServiceRestarter returns, so the
        /// status reported relies on that helper having run the action by then.
        /// </summary>
        public Status SetMonitoredSoftwares(System.Security.SecureString servicePassword, IEnumerable<Software> softwaresToMonitor)
        {
            var returnValue = Status.NoError;
            try
            {
                Action action = () =>
                {
                    var classInstance = new ManagementClass("root\\Intel_SBA:SBA_SoftwareMonitorManager");
                    // The four arrays are parallel: index i in each describes the same software,
                    // e.g. two entries give four arrays of length 2. Each ElementAt call walks the
                    // enumerable from the start again.
                    var nsw = softwaresToMonitor.Count();
                    var executableNamesArray = new string[nsw];
                    var softwareTypesArray = new int[nsw];
                    var applicationNamesArray = new string[nsw];
                    var guidsArray = new string[nsw];

                    for (var i = 0; i < nsw; i++)
                    {
                        executableNamesArray[i] = softwaresToMonitor.ElementAt(i).ExecutableName;
                        softwareTypesArray[i] = (int)softwaresToMonitor.ElementAt(i).Type;
                        applicationNamesArray[i] = softwaresToMonitor.ElementAt(i).ApplicationName;
                        guidsArray[i] = softwaresToMonitor.ElementAt(i).Guid.ToString();
                    }

                    var inParams = classInstance.GetMethodParameters("SetMonitoredSoftwares");
                    // The SecureString is converted to a char array because the WMI parameter
                    // takes characters.
                    inParams["servicePassword"] = SecurityUtils.ToCharArray(servicePassword);
                    inParams["executableNames"] = executableNamesArray;
                    inParams["softwareTypes"] = softwareTypesArray;
                    inParams["applicationNames"] = applicationNamesArray;
                    inParams["guids"] = guidsArray;

                    //Execute the method and obtain the return values.
                    var outParams = classInstance.InvokeMethod("SetMonitoredSoftwares", inParams, null);
                    // A null result is reported as WmiServiceUnavailable, while a non-null result
                    // is unboxed from its returnValue field into Status.
                    returnValue = outParams != null ? (Status)outParams["returnValue"] : Status.WmiServiceUnavailable;
                };

                SbaServiceController.ServiceRestarter(action);
            }
            catch (ManagementException)
            {
                // Exceptions skip the captured returnValue: ManagementException becomes
                // WmiClassNotFound and any other exception becomes Wbemexception.
                return Status.WmiClassNotFound;
            }
            catch (Exception)
            {
                return Status.Wbemexception;
            }
            return returnValue;
        }        

        public Status GetMonitoredSoftwares(out IEnumerable<Software> monitoredSWs)
        {
            List<Software> mSWs = new List<Software>();
            // The out parameter is bound to the list before the try, so callers get a non-null
            // list even on failure. Because AddRange adds items one at a time, items converted
            // before a failing cast can remain in it.
            monitoredSWs = mSWs;
            try
            {
                var monitoredSoftwareClass = new ManagementClass("root\\Intel_SBA:SBA_MonitoredSoftware");
                var managementObjectCollection = SbaServiceController.ServiceGetInstancesRestarter(monitoredSoftwareClass.GetInstances);
                mSWs.AddRange(from ManagementBaseObject o in managementObjectCollection
                              select new Software
                              {
                                  // Each field is cast straight from the WMI property, so a null
                                  // or differently typed value (e.g. a missing Ignore) throws and
                                  // the method returns Wbemexception. IsSelected is always true
                                  // for entries read back.
                                  ExecutableName = (string)o["ExecutableName"],
                                  Type = (SoftwareType)(o["Type"]),
                                  State = (SoftwareState)(o["State"]),
                                  ApplicationName = (string)o["ApplicationName"],
                                  IsSelected = true,
                                  Ignore = (bool)o["Ignore"]
                              });
            }
            catch(ManagementException)
            {
                return Status.WmiClassNotFound;
            }
            catch(Exception)
            {
                return Status.Wbemexception;
            }
            return Status.NoError;
        }

        public IEnumerable<SoftwareData> GetIsvSwMonitorData()
        {
            try
            {
                // The items are built here, inside this try block, so a failing query or a
                // malformed GUID ends in the catch below.
                var managementObjectCollection = SbaServiceController.ServiceGetInstancesRestarter(IsvSoftwareMonitorTasks.GetInstances);
                return (from IsvSoftwareMonitorTasks sw in managementObjectCollection
                        select new SoftwareData
                        {
                            ExecutableName = sw.ExecutableName,
                            ExecutableType =(SoftwareType)sw.Type,
                            ApplicationName = sw.ApplicationName,
                            IsIntelApp = false,
                            Guid = new Guid(sw.Guid)
                        }).ToList();
            }
            catch (Exception)
            {
                // Any failure is logged and replaced with an empty list, so callers never receive
                // null.
                SbaLogger.Instance.Error("Unable to Load Isv Software Data from Service");
                return new List<SoftwareData>();
            }
        }

        /// <summary>
        /// Same invoke pattern as SetMonitoredSoftwares. The int is passed through unchecked,
        /// although SoftwareMonitorData stores the timeout as a ushort.
        /// </summary>
        public Status SetTimeout(System.Security.SecureString servicePassword, int timeout)
        {
            var returnValue = Status.NoError;
            try
            {
                Action action = () =>
                {
                    var classInstance = new ManagementClass("root\\Intel_SBA:SBA_SoftwareMonitorManager");
                    var inParams = classInstance.GetMethodParameters("SetTimeout");
                    inParams["servicePassword"] = SecurityUtils.ToCharArray(servicePassword);
                    inParams["timeout"] = timeout;
                    var outParams = classInstance.InvokeMethod("SetTimeout", inParams, null);
                    returnValue = outParams != null ? (Status)outParams["returnValue"] : Status.WmiServiceUnavailable;
                };

                SbaServiceController.ServiceRestarter(action);
            }
            catch (ManagementException)
            {
                return Status.WmiClassNotFound;
            }
            catch (Exception)
            {
                return Status.Wbemexception;
            }
            return returnValue;
        }

        public Status GetTimeout(out int timeout)
        {
            int mTimeout = 0;
            // Zero is assigned before the try, so the out value is defined even if the query
            // throws.
            timeout = mTimeout;
            try
            {
                var monitoredSoftwareClass = new ManagementClass("root\\Intel_SBA:SBA_SoftwareMonitorManager");
                var managementObjectCollection = SbaServiceController.ServiceGetInstancesRestarter(monitoredSoftwareClass.GetInstances);
                // The last instance wins: instances reporting 5 then 10 give 10, and no instances
                // leave 0. The (int) cast needs the property to arrive as a boxed Int32.
                foreach (ManagementBaseObject o in managementObjectCollection)
                {
                    mTimeout = ((int)o["Timeout"]);
                }
                timeout = mTimeout;
            }
            catch (ManagementException)
            {
                return Status.WmiClassNotFound;
            }
            catch (Exception)
            {
                return Status.Wbemexception;
            }
            return Status.NoError;
        }
    }

    /// <summary>
    /// Maps live process and service status onto SoftwareState for the monitor.
    /// </summary>
    public class SoftwareMonitorUtils
    {
        /// <summary>
        /// Shared lock that stops GetProcessState and GetServiceState calls from running at the
        /// same time. AnalyzeProcessStateAccordingToItsThreads is public and takes no lock itself.
        /// </summary>
        private static readonly object SynchRoot = new object();

        public static SoftwareState GetProcessState(string processName)
        {
            lock (SynchRoot)
            {
                // Only the first matching process is analysed, and a name with no running process
                // yields Unavailable.
                var processes = Process.GetProcessesByName(processName);
                return processes.Length > 0 ? AnalyzeProcessStateAccordingToItsThreads(processes[0]) : SoftwareState.Unavailable;
            }
        }

        public static SoftwareState GetServiceState(string serviceName)
        {
            lock (SynchRoot)
            {
                try
                {
                    // Any exception, such as one for an unknown service name, is caught by the
                    // bare catch and reported as Unavailable.
                    using (var serviceController = new ServiceController(serviceName))
                    {
                        return ConvertServiceStatusToSoftwareToMonitorState(serviceController.Status);
                    }
                }
                catch
                {
                    return SoftwareState.Unavailable;
                }
            }
        }

        /// <summary>
        /// Scans for the first thread that is Running or Wait. A Running hit gives Running, a Wait
        /// hit defers to AnalyzeWaitThreadsState, and no hit maps the last thread's state. For
        /// example, threads [Ready, Wait, Running] stop at index 1 and use the wait analysis.
        /// </summary>
        public static SoftwareState AnalyzeProcessStateAccordingToItsThreads(Process process)
        {
            var nThreads = process.Threads.Count;
            if (nThreads > 0)
            {
                int i = 0;
                //searching first thread which is in execution status
                for (i = 0; i < nThreads; i++)
                {
                    if (process.Threads[i].ThreadState == System.Diagnostics.ThreadState.Running || process.Threads[i].ThreadState == System.Diagnostics.ThreadState.Wait)
                        break;
                }
                // The loop ran to the end, e.g. threads [Ready, Standby] leave i = 2, so the last
                // thread's state Standby is returned.
                if (i == nThreads)// no thread of the process is running or waiting.
                {
                    return ConvertThreadStateToSoftwareToMonitorState(process.Threads[nThreads - 1].ThreadState);
                }
                else 
                {
                    if (process.Threads[i].ThreadState == System.Diagnostics.ThreadState.Wait)
                        return AnalyzeWaitThreadsState(process);
                    return SoftwareState.Running;
                }
            }
            else  // the process has no threads.
                return SoftwareState.NotExist;
        }

        /// <summary>
        /// Reached when the first Running-or-Wait thread found is in Wait. Gives Waiting only when
        /// every thread's WaitReason is Suspended; otherwise the process counts as Running.
        /// </summary>
        private static SoftwareState AnalyzeWaitThreadsState(Process process)
        {
            var nThreads = process.Threads.Count;
            int i = 0;
            var state = SoftwareState.Running;
            //searching first thread which is not in suspended state
            for (i = 0; i < nThreads; i++)
            {
                if (process.Threads[i].WaitReason != ThreadWaitReason.Suspended)
                    break;
            }
            // If any thread has a wait reason other than Suspended, the loop breaks early with i
            // below nThreads, and the state stays Running.
            if (i == nThreads)// in order thatall threads of the process are in suspended state.
            {
                state = SoftwareState.Waiting;
            }
            return state;
        }

        /// <summary>
        /// Method to map thread state to SBA software state.
        /// </summary>
        /// <param name="threadState">ThreadState of the thread.</param>
        /// <returns>SBA representation of the thread state.</returns>
        private static SoftwareState ConvertThreadStateToSoftwareToMonitorState(ThreadState threadState)
        {
            // Terminated and Unknown thread states fall to the default and become
            // SoftwareState.Unknown.
            switch (threadState)
            {
                case System.Diagnostics.ThreadState.Initialized:
                    return SoftwareState.Initialized;
                case System.Diagnostics.ThreadState.Ready:
                    return SoftwareState.Ready;
                case System.Diagnostics.ThreadState.Running:
                    return SoftwareState.Running;
                case System.Diagnostics.ThreadState.Standby:
                    return SoftwareState.Standby;
                case System.Diagnostics.ThreadState.Wait:
                    return SoftwareState.Waiting;
                case System.Diagnostics.ThreadState.Transition:
                    return SoftwareState.Transition;
                default:
                    return SoftwareState.Unknown;
            }
        }

        /// <summary>
        /// Each of the seven ServiceControllerStatus values has its own case, so the default only
        /// catches values outside that enumeration.
        /// </summary>
        public static SoftwareState ConvertServiceStatusToSoftwareToMonitorState(ServiceControllerStatus serviceStatus)
        {
            switch (serviceStatus)
            {
                case ServiceControllerStatus.Stopped:
                    return SoftwareState.Stopped;
                case ServiceControllerStatus.StartPending:
                    return SoftwareState.StartPending;
                case ServiceControllerStatus.StopPending:
                    return SoftwareState.StopPending;
                case ServiceControllerStatus.Running:
                    return SoftwareState.Running;
                case ServiceControllerStatus.ContinuePending:
                    return SoftwareState.ContinuePending;
                case ServiceControllerStatus.PausePending:
                    return SoftwareState.PausePending;
                case ServiceControllerStatus.Paused:
                    return SoftwareState.Paused;
                default:
                    return SoftwareState.Unknown;
            }
        }
    }
}
