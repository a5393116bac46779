/*
 * Static helpers that show a standard WPF message box captioned with the product name. Each fixes
 * a button set and an icon: OK with an information, error or warning icon, or OK/Cancel with an
 * information or warning icon.
 */
using System.Windows;
using Intel.SBA.Common.Configuration;
using Intel.SBA.Utils;

namespace Intel.SBA.Common.UI
{
    public class SbaMessageBox
    {
        public static MessageBoxResult ShowInformation(string msg)
        {
            return MessageBox.Show(msg, GlobalApplicationInfo.ProductName, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
        public static MessageBoxResult ShowError(string msg)
        {
            return MessageBox.Show(msg, GlobalApplicationInfo.ProductName, MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        public static MessageBoxResult ShowWarning(string msg)
        {
            return MessageBox.Show(msg, GlobalApplicationInfo.ProductName, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
        public static MessageBoxResult ShowOkCancelWithInformation(string msg)
        {
            return MessageBox.Show(msg, GlobalApplicationInfo.ProductName, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
        }
        /// <summary>
        /// Same OK/Cancel warning box, but Cancel is the default button, so pressing Enter returns
        /// Cancel.
        /// </summary>
        public static MessageBoxResult ShowOkCancelWithWarningAndDefalutCancel(string msg)
        {

            return MessageBox.Show(msg, GlobalApplicationInfo.ProductName, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.Cancel);
        }
    }
}
