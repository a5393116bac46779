/*
 * Ordered severity levels, from None as zero up to Blocking as four.
 */
namespace Intel.SBA.ServiceManager.Common
{
    public enum SeverityLevel
    {
        None,
        Normal,
        Warning,
        Error,
        Blocking
    }
}
