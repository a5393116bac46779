/*
 * Choices for when a mail about an event is sent, with None as default.
 */
namespace Intel.SBA.ServiceManager.Common
{
    public enum SendMailFrequency
    {
        None,
        Immediately,
        OnceAday,
    }
}
