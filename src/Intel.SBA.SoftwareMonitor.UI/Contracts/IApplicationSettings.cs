using System;
using System.Windows;

namespace Intel.SBA.Common.UI.Contracts
{
    /// <summary>
    /// What the host window offers a plug-in: its settings window, its set-password check and its
    /// alert center. The host exports it through MEF.
    /// </summary>
    public interface IApplicationSettings
    {
        Func<Window> GenerateNewApplicationSettingsView();

        bool CheckConfiguredAndDirectToSetPasswordDialog();

        void OpenAlertCenter(string applicationName);
    }
}
