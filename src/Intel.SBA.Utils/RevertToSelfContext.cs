using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Intel.SBA.Utils
{
    /// <summary>
    /// Runs a block as the process's own account: stops the thread's impersonation, and resumes
    /// it when disposed.
    /// </summary>
    public sealed class RevertToSelfContext : IDisposable
    {
        private readonly WindowsIdentity _impersonated;

        public RevertToSelfContext()
        {
            _impersonated = WindowsIdentity.GetCurrent(true);
            if (_impersonated != null && !NativeMethods.RevertToSelf())
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
        }

        public void Dispose()
        {
            if (_impersonated != null)
                _impersonated.Impersonate();
        }

        private static class NativeMethods
        {
            [DllImport("advapi32.dll", SetLastError = true)]
            internal static extern bool RevertToSelf();
        }
    }
}
