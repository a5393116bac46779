using System;
using System.Runtime.InteropServices;

namespace Intel.SBA.Utils
{
    public static class Win32
    {
        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        /// <summary>
        /// Milliseconds since the last keyboard or mouse input of the session: the tick count now
        /// less the tick count of that input (unsigned, so it stays right when the count wraps).
        /// </summary>
        public static uint GetIdleTime()
        {
            var lastInput = new LASTINPUTINFO { CbSize = (uint)Marshal.SizeOf(typeof(LASTINPUTINFO)) };
            GetLastInputInfo(ref lastInput);
            return unchecked((uint)Environment.TickCount - lastInput.DwTime);
        }
    }
}
