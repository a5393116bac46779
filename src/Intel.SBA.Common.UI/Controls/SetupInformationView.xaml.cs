/*
 * User control code-behind that only loads its XAML in the constructor and is hidden from designer
 * toolboxes.
 */
using Intel.SBA.Common.UI.ViewModels;
using System.ComponentModel;
using System.Windows.Controls;

namespace Intel.SBA.Common.UI.Controls
{
    [DesignTimeVisible(false)]
    public partial class SetupInformationView : UserControl
    {
        #region Constructor

        public SetupInformationView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
