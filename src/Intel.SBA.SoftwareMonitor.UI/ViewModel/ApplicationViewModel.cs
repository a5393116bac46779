/*
 * MEF-composed view model for the monitoring application's entry. The constructor stores the
 * application model, subscribes to its property changes, gives it a large icon from an embedded
 * image and sets the fixed application identifier. The summary view model is set by property
 * import, which MEF performs after construction. ShortName falls back to an error text when no
 * application model is set.
 */
#region

using System.ComponentModel.Composition;
using System.Windows;
using Intel.SBA.Common.Configuration;
using Intel.SBA.Common.Contracts;
using Intel.SBA.Common.UI.ViewModels;
using Intel.SBA.Common.UI.Extentions;
using Intel.SBA.SoftwareMonitor.Common;
using Intel.SBA.Common.UI.Contracts;


#endregion

namespace Intel.SBA.SoftwareMonitor.UI.ViewModel
{
    [ApplicationViewModel]
    internal class ApplicationViewModel : ApplicationViewModelBase
    {
        [ImportingConstructor]
        public ApplicationViewModel(ISoftwareMonitor service, ApplicationModel application)
        {
            Application = application;
            Application.PropertyChanged += ApplicationOnPropertyChanged;
            Application.LargeImage =
                    this.GetType().Assembly.SetBitmap("/View/Images/app-icon_security_120.png");
            Guid = GlobalApplicationInfo.SwMonitorGuid;
        }

        [Import]
        public SummaryViewModel SummaryViewModel { get; set; }

        public string ShortName => Application != null ? Application.ApplicationName : "Runtime Error: Application Short Name";
    }
}
