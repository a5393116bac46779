/*
 * Internal WPF user control kept out of designer toolboxes; all of its content and behaviour is
 * declared in the matching XAML markup.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Intel.SBA.SoftwareMonitor.Common;

namespace Intel.SBA.SoftwareMonitor.UI.View
{
    /// <summary>
    /// Interaction logic for SummaryView.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    internal partial class SummaryView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SummaryView()
        {
            // Creates the elements declared in the XAML and connects any named fields and event
            // handlers to them.
            InitializeComponent();
        }
    }
}
