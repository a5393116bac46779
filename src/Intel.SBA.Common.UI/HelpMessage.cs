using System;
using System.Runtime.InteropServices;

namespace Intel.SBA.Common.UI
{
    /// <summary>
    /// Opens a topic of a compiled help (.chm) file through the Windows HTML Help API.
    /// </summary>
    public static class HelpMessage
    {
        private const uint HH_HELP_CONTEXT = 0x000F;

        [DllImport("hhctrl.ocx", CharSet = CharSet.Unicode, EntryPoint = "HtmlHelpW")]
        private static extern IntPtr HtmlHelp(IntPtr hwndCaller, string file, uint command, UIntPtr data);

        /// <summary>
        /// Shows the topic mapped to contextId in file; caller is the owner window handle (0 for
        /// none).
        /// </summary>
        public static void HtmlHelp_HelpContext(int caller, string file, uint contextId)
        {
            HtmlHelp(new IntPtr(caller), file, HH_HELP_CONTEXT, new UIntPtr(contextId));
        }
    }
}
