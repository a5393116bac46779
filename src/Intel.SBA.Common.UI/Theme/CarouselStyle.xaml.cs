/*
 * Code-behind for a resource dictionary whose XAML resources load when it is constructed.
 */
using System.Windows;
using Intel.SBA.Common.UI.Contracts;

namespace Intel.SBA.Common.UI.Theme
{
    partial class CarouselStyle : ResourceDictionary
    {
        public CarouselStyle()
        {
            InitializeComponent();
        }
    }
}
