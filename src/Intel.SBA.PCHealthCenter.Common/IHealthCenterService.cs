using System.Security;
using Intel.SBA.Common.Contracts;

namespace Intel.SBA.PCHealthCenter.Common
{
    /// <summary>
    /// The health center's configuration service: its tile, the tasks with their schedule, the
    /// defaults, and saving the tasks that changed.
    /// </summary>
    internal interface IHealthCenterService
    {
        IApplicationModel Application { get; }
        HealthCenterConfiguration Load();
        HealthCenterConfiguration LoadDefaults();
        void Save(HealthCenterConfiguration configuration, SecureString password);
    }
}
