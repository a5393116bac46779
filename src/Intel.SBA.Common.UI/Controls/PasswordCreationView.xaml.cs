/*
 * Window code-behind with no logic of its own beyond InitializeComponent, hidden from designer
 * toolboxes.
 */
using Intel.SBA.Common.UI.ViewModels;
using System.ComponentModel;
using System.Windows;

namespace Intel.SBA.Common.UI.Controls
{
    [DesignTimeVisible(false)]
    public partial class PasswordCreationView : Window
    {
        #region Constructor

        public PasswordCreationView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
