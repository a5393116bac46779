/*
 * Code-behind for a XAML resource dictionary; construction loads its compiled resources.
 */
namespace Intel.SBA.Common.UI.Theme
{
    using System.Windows;

    internal partial class TabControlStyle : ResourceDictionary
    {
        public TabControlStyle()
        {
            InitializeComponent();
        }
    }
}
