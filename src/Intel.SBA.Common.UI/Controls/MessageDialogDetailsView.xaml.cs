/*
 * User control code-behind whose only work is loading its XAML layout in the constructor.
 */
using System.Windows.Controls;

namespace Intel.SBA.Common.UI.Controls
{
    public partial class MessageDialogDetailsView : UserControl
    {
        #region Constructor

        public MessageDialogDetailsView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
