/*
 * Severities run from None, the default at 0, up to Error at 3.
 */
namespace Intel.SBA.Utils
{
    public enum SeverityLevel
    {
        None = 0,
        Normal,
        Warning,
        Error,
    }
}
