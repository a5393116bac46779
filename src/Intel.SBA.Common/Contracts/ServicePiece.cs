/*
 * Base for service components, with empty Start and Stop; Restart only calls Start, and
 * OnPowerEvent returns true unless overridden.
 */
using System.ServiceProcess;

namespace Intel.SBA.Common.Contracts
{
    public abstract class ServicePiece
    {
        public virtual void Restart()
        {
            Start();
        }

        public virtual void Start()
        {
        }

        public virtual void Stop()
        {
        }

        public virtual bool OnPowerEvent(PowerBroadcastStatus powerStatus)
        {
            return true;
        }
    }
}
