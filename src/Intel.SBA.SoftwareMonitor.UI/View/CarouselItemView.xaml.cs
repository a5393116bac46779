/*
 * Code-behind for a WPF user control that is hidden from the designer toolbox; the constructor
 * only loads the control's XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace Intel.SBA.SoftwareMonitor.UI.View
{
	/// <summary>
    /// Interaction logic for CarouselItemView.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    partial class CarouselItemView : UserControl
    {
        public CarouselItemView()
        {
            InitializeComponent();
        }
    }
}
