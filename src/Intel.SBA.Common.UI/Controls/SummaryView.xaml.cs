/*
 * Code-behind for a user control, hidden from the designer toolbox, that builds its XAML content
 * when constructed.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Intel.SBA.Common.UI.Controls
{
    [DesignTimeVisible(false)]
    public partial class SummaryView : UserControl
    {
        public SummaryView()
        {
            InitializeComponent();
        }
    }
}
