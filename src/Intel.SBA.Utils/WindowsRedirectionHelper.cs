namespace Intel.SBA.Utils
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// WOW64 redirection is used to avoid the issue of loading the wrong c:\windows\System32 folder.
    ///   On Windows on Windows, c:\windows\System32 is actually the SysWOW64 folder, as in 64 bit
    ///   Windows, system32 is for 64 bit files. To make existing applications work properly, WOW64
    ///   does redirection, meaning that when a 32-bit app accesses c:\windows\System32, the actual
    ///   file being opened is in c:\windows\SysWOW64 folder. And if you really want to access
    ///   the c:\windows\System32 folder under such a case, you have to do a "Wow64FsRedirection
    ///   temporary disable". Shell operation on .lnk shortcut is handled by Windows Explorer, which
    ///   is 64-bit. This causes the following SBA-UMR wrapper, which is 32-bit, to get the wrong c:\windows\System32
    ///   folder, which is c:\windows\SysWOW64.
    /// </summary>
    public class WindowsRedirectionHelper
    {
        /// <summary>
        /// On success ptr receives the previous state. That value must be passed to
        /// Wow64RevertWow64FsRedirection on the same thread, because redirection is set per thread.
        /// </summary>
        public static bool Wow64DisableWow64FsRedirection(ref IntPtr ptr)
        {
            return NativeMethods.Wow64DisableWow64FsRedirection(ref ptr);
        }

        /// <summary>
        /// Pass only the value filled in by the matching disable call. This restores redirection
        /// for the calling thread.
        /// </summary>
        public static bool Wow64RevertWow64FsRedirection(IntPtr ptr)
        {
            return NativeMethods.Wow64RevertWow64FsRedirection(ptr);
        }

        /// <summary>
        /// The native methods.
        /// </summary>
        private static class NativeMethods
        {
            /// <summary>
            /// SetLastError lets callers read the Win32 error through Marshal.GetLastWin32Error
            /// when false is returned.
            /// </summary>
            [DllImport("kernel32.dll", SetLastError = true)]
            internal static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);

            [DllImport("kernel32.dll", SetLastError = true)]
            internal static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);
        }
    }
}
