/*
 * Logging levels in rising order, from Verbose as 0 up to Nolog as 5.
 */
namespace Intel.SBA.Utils
{
    public enum LoggingLevel
    {
        Verbose,
        Info,
        Warning,
        Error,
        Critical,
        Nolog
    }
}
