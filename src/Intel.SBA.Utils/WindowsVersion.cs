/*
 * Maps the running Windows version onto the Version enum, reading Environment.OSVersion anew on
 * each get.
 */
namespace Intel.SBA.Utils
{
    using System;

    /// <summary>
    /// Utility to provide OS version.
    /// </summary>
    public static class WindowsVersion
    {
        /// <summary>
        /// Provides OS version.
        /// </summary>
        public static Version Version
        {
            get
            {
                OperatingSystem osInfo = Environment.OSVersion;
                if (osInfo.Platform == PlatformID.Win32NT)
                {
                    // NT 6.2 or later counts as Windows8, so 6.3 and 10.0 both return Windows8.
                    if ((osInfo.Version.Major == 6 && osInfo.Version.Minor >= 2) || osInfo.Version.Major > 6)
                        return Version.Windows8;
                }

                // Only NT 6.1 is Windows7; 6.0 or a non-NT platform falls through to
                // EarlierVersion.
                if (osInfo.Platform == PlatformID.Win32NT && osInfo.Version.Major == 6 && osInfo.Version.Minor == 1)
                {
                    return Version.Windows7;
                }

                return Version.EarlierVersion;
            }
        }
    }
}
