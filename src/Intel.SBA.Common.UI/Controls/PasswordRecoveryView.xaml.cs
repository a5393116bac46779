/*
 * Window code-behind that only loads its XAML content, with DesignTimeVisible(false) hiding it
 * from designer toolboxes.
 */
using Intel.SBA.Common.UI.ViewModels;
using System.ComponentModel;
using System.Windows;

namespace Intel.SBA.Common.UI.Controls
{
    [DesignTimeVisible(false)]
    public partial class PasswordRecoveryView : Window
    {
        #region Constructor

        public PasswordRecoveryView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
