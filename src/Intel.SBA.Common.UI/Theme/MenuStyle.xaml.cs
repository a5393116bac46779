/*
 * Code-behind for a XAML resource dictionary; the constructor loads its markup.
 */
namespace Intel.SBA.Common.UI.Theme
{
    using System.Windows;

    internal partial class MenuStyle : ResourceDictionary
    {
        public MenuStyle()
        {
            InitializeComponent();
        }
    }
}
