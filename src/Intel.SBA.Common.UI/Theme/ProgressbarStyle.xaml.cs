/*
 * Code-behind for a XAML resource dictionary whose resources load on construction.
 */
using System.Windows;

namespace Intel.SBA.Common.UI.Theme
{
    partial class ProgressbarStyle : ResourceDictionary
    {
        public ProgressbarStyle()
        {
            InitializeComponent();
        }
    }
}
