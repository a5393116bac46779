/*
 * Contract for checking a caller's access to the service and for update checks; by default
 * ValidateAccess requires a password, admin rights and a configured service.
 */
using System.Security;

namespace Intel.SBA.Common.Contracts
{
    public interface IServiceAccess
    {
        void ValidateAccess(SecureString servicePassword, bool passwordRequired = true, bool adminRequired = true,
                            bool serviceConfiguredRequired = true);

        bool IsUpdateAvailable();
        bool CheckForAvailableUpdate(out bool updateAvailable);
        void ZeroLastUpdateDate();

        void ValidateIsvAccess(string applicationId, SecureString secureString);
    }
}
