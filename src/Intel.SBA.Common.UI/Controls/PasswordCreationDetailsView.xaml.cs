/*
 * User control code-behind that only loads its XAML in the constructor and is hidden from designer
 * toolboxes by DesignTimeVisible(false).
 */
using Intel.SBA.Common.UI.ViewModels;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;

namespace Intel.SBA.Common.UI.Controls
{
    [DesignTimeVisible(false)]
    public partial class PasswordCreationDetailsView : UserControl
    {
        #region Constructor

        public PasswordCreationDetailsView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
