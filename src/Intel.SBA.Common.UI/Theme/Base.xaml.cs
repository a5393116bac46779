/*
 * Resource dictionary marked with Theme, so MEF exports it as a theme. Its XAML loads on
 * construction.
 */
using System.Windows;
using Intel.SBA.Common.UI.Contracts;

namespace Intel.SBA.Common.UI.Theme
{
    [Theme]
    partial class Base : ResourceDictionary
    {
        public Base()
        {
            InitializeComponent();
        }
    }
}
