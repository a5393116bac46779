/*
 * User control code-behind with no logic beyond InitializeComponent, hidden from designer
 * toolboxes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Intel.SBA.Common.UI.Controls
{
    [DesignTimeVisible(false)]
    public partial class SetupView : UserControl
    {
        #region Constructor

        public SetupView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
