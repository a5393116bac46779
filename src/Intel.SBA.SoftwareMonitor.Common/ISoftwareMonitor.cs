using System.Collections.Generic;
using System.Security;
using Intel.SBA.ServiceManager.Common;

namespace Intel.SBA.SoftwareMonitor.Common
{
    /// <summary>
    /// The software monitor's service client: the monitored programs, the ISV programs and the
    /// timeout.
    /// </summary>
    public interface ISoftwareMonitor
    {
        Status SetMonitoredSoftwares(SecureString servicePassword, IEnumerable<Software> softwaresToMonitor);
        Status GetMonitoredSoftwares(out IEnumerable<Software> monitoredSWs);
        IEnumerable<SoftwareData> GetIsvSwMonitorData();
        Status SetTimeout(SecureString servicePassword, int timeout);
        Status GetTimeout(out int timeout);
    }
}
