using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;

namespace Intel.SBA.SoftwareMonitor.UI.View
{
    /// <summary>
    /// Interaction logic for SetupView.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    internal partial class SetupView : Window
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SetupView()
        {
            // Loads the window layout from SetupView.xaml; named elements declared there are null
            // until this call returns, so any later setup must follow it.
            InitializeComponent();
        }
    }
}
