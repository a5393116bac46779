/*
 * Code-behind for an internal WPF user control, hidden from designer toolboxes, whose layout and
 * behaviour come entirely from its XAML markup.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Intel.SBA.SoftwareMonitor.Common;

namespace Intel.SBA.SoftwareMonitor.UI.View
{
    [DesignTimeVisible(false)]
    internal partial class SoftwareMonitorView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SoftwareMonitorView()
        {
            // Builds the control's element tree from the markup, so named elements exist only
            // after this call.
            InitializeComponent();
        }
    }
}
