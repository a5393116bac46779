/*
 * Exported MEF part that names the monitor application and, in its constructor, sets the
 * command-line identifier "SWMonitor", a short description and a starting Success status.
 */
using System.ComponentModel.Composition;
using Intel.SBA.Common.Contracts;
using Intel.SBA.Common.UI.Properties;

namespace Intel.SBA.SoftwareMonitor.UI
{    
    [Export]
    class ApplicationModel : ApplicationModelBase
    {
        public ApplicationModel()
            : base()
        {
            ApplicationName = Resources.Software_Monitor;
            CommandLineIdentifier = "SWMonitor";

            ShortDescription = Resources.swiNFOtEXT;

            Status = ApplicationStatus.Success;
        }
    }
}
