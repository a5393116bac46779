/*
 * WMI namespace for the classes; the installer builds class paths from it.
 */
namespace Intel.SBA.Common
{
    public class WmiRoot
    {
        public const string WmiNamespace = @"root\Intel_SBA";
    }
}
