/*
 * Internal WPF user control, kept out of designer toolboxes, whose constructor only loads the
 * layout declared in its XAML.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Intel.SBA.SoftwareMonitor.Common;

namespace Intel.SBA.SoftwareMonitor.UI.View
{
    [DesignTimeVisible(false)]
    internal partial class SummaryTaskView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SummaryTaskView()
        {
            // Loads the markup; nothing in the control is usable before this runs.
            InitializeComponent();
        }
    }
}
