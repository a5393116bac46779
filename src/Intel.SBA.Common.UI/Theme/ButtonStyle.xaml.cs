/*
 * Code-behind for a XAML resource dictionary, loaded by InitializeComponent on construction.
 */
using System.Windows;

namespace Intel.SBA.Common.UI.Theme
{
    partial class ButtonStyle : ResourceDictionary
    {
        public ButtonStyle()
        {
            InitializeComponent();
        }
    }
}
