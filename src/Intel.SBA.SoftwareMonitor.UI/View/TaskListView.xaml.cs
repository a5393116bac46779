/*
 * Internal WPF user control, hidden from designer toolboxes, whose only code loads the layout
 * defined in its XAML markup.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Intel.SBA.SoftwareMonitor.Common;

namespace Intel.SBA.SoftwareMonitor.UI.View
{
    [DesignTimeVisible(false)]
    internal partial class TaskListView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TaskListView()
        {
            // Builds the visual tree from the markup before the control is shown.
            InitializeComponent();
        }
    }
}
