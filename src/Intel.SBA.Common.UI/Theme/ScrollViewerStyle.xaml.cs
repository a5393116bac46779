/*
 * Code-behind for a XAML resource dictionary whose resources load on construction.
 */
using System.Windows;

namespace Intel.SBA.Common.UI.Theme
{
    partial class ScrollViewerStyle : ResourceDictionary
    {
        public ScrollViewerStyle()
        {
            InitializeComponent();
        }
    }
}
