/*
 * Code-behind for the setup-details WPF user control, hidden from the designer toolbox; the
 * constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace Intel.SBA.SoftwareMonitor.UI.View
{
	/// <summary>
	/// Interaction logic for SetupDetailsView.xaml
	/// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
   partial class SetupDetailsView : UserControl
	{
		public SetupDetailsView()
		{
			this.InitializeComponent();
		}
	}
}
