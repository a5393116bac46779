/*
 * Code-behind for a resource dictionary whose XAML styles load on construction.
 */
using System.Windows;
using Intel.SBA.Common.UI.Contracts;

namespace Intel.SBA.Common.UI.Theme
{
    partial class AppUpStyle : ResourceDictionary
    {
        public AppUpStyle()
        {
            InitializeComponent();
        }
    }
}
