/*
 * Application priority entry extended with whether it is monitored by default.
 */
using Intel.SBA.Common.Configuration;

namespace Intel.SBA.SoftwareMonitor.UI.ViewModel
{
    public class SoftwarePriorityAndDefaultToMonitor : ApplicationPriority
    {
        public bool DefaultToMonitor { get; set; }
    }
}
