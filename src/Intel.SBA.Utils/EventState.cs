/*
 * Pairs a severity level with an ignore flag; a default instance holds None and false.
 */
namespace Intel.SBA.Utils
{
    public struct EventState
    {
        public SeverityLevel severityLevel;
        public bool Ignore;
    }
}
