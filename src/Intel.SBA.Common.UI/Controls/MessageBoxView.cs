using System;
using System.Windows;
using Intel.SBA.Common.Configuration;

namespace Intel.SBA.Common.UI.Controls
{
    /// <summary>
    /// The message boxes of SbaMessageBox under the names the view models call.
    /// </summary>
    public static class MessageBoxView
    {
        public static void Error(string message)
        {
            SbaMessageBox.ShowError(message);
        }

        public static void Warn(string message)
        {
            SbaMessageBox.ShowWarning(message);
        }

        /// <summary>
        /// Asks OK or Cancel under a warning icon and hands the answer (true for OK) to callback
        /// before returning. defaultOk picks the button that Enter presses.
        /// </summary>
        public static void WarnConfirm(string message, Action<bool?> callback, bool defaultOk)
        {
            MessageBoxResult result = defaultOk
                ? MessageBox.Show(message, GlobalApplicationInfo.ProductName, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation)
                : SbaMessageBox.ShowOkCancelWithWarningAndDefalutCancel(message);
            callback(result == MessageBoxResult.OK);
        }
    }
}
