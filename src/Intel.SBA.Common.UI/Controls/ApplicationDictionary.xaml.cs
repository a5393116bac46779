/*
 * Code-behind for a resource dictionary whose XAML resources are loaded by InitializeComponent
 * when it is constructed.
 */
using System.Windows;
using Intel.SBA.Common.UI.Contracts;

namespace Intel.SBA.Common.UI.Controls
{
    [ApplicationResources]
    partial class ApplicationDictionary : ResourceDictionary
    {
        public ApplicationDictionary()
        {
      
            this.InitializeComponent();
        }
    }
}
