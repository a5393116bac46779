/*
 * Code-behind for a XAML resource dictionary tagged ApplicationResources, whose constructor loads
 * the markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Intel.SBA.Common.UI.Contracts;

namespace Intel.SBA.SoftwareMonitor.UI
{
    [ApplicationResources]
    partial class ApplicationDictionary
    {
        public ApplicationDictionary()
        {
            this.InitializeComponent();
        }
    }
}
