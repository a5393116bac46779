/*
 * Window code-behind that only loads its XAML content; DesignTimeVisible(false) keeps it out of
 * designer toolboxes.
 */
using System.Windows;
using System.ComponentModel;

namespace Intel.SBA.Common.UI.Controls
{
    [DesignTimeVisible(false)]
    public partial class LoginView : Window
    {
        #region Constructor

        public LoginView()
        {
          InitializeComponent();
        }
        #endregion

        #region Private Methods
        #endregion

        #region Properties
        #endregion
    }
}
