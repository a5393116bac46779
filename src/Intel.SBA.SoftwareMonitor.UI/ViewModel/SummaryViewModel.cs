/*
 * Summary-panel view model for the monitoring application, built by MEF with the service,
 * application model and settings. Its tasks view model arrives by property import. Each assignment
 * sets the secondary button's visibility from NeedRepair and subscribes, so later property changes
 * update the button again. SetupCommand opens a modal setup dialog when a password exists or the
 * settings direct the user to set one, then replaces the tasks view model with a fresh one. The
 * secondary button opens the alert centre for this application.
 */
using System.ComponentModel.Composition;
using Intel.SBA.Common.Contracts;
using Intel.SBA.Common.UI;
using Intel.SBA.Common.UI.Contracts;
using Intel.SBA.Common.UI.ViewModels;
using Intel.SBA.SoftwareMonitor.Common;
using Intel.SBA.SoftwareMonitor.UI.View;
using Intel.SBA.Common.UI.Properties;

namespace Intel.SBA.SoftwareMonitor.UI.ViewModel
{
    [Export]
    internal class SummaryViewModel : StatusViewModelBase<SoftwareMonitorTasksViewModel>
    {
        private readonly IApplicationSettings _applicationSettings;
        private readonly ApplicationModel _applicationModel;

        [ImportingConstructor]
        public SummaryViewModel(ISoftwareMonitor service, ApplicationModel application,
                                IApplicationSettings applicationSettings)
        {
            _applicationSettings = applicationSettings;
            Service = service;
            _applicationModel = application;
            // With no application model, the title and summary text are left unset.
            if (application != null)
            {
                SummaryTitleText = application.ApplicationName;
                SummaryText = application.ShortDescription;
            }
            SummaryViewSecondaryButtonText = Intel.SBA.Common.UI.Properties.Resources.Troubleshoot;
        }

        /// <summary>
        /// Constant overrides: admin rights are always required, the user can always edit, and
        /// IsConfigured below always returns false.
        /// </summary>
        public override bool IsAdminRequired
        {
            get { return true; }
        }
       
        public override bool CanUserEdit
        {
            get { return true; }

        }

        [Import]
        public override SoftwareMonitorTasksViewModel TasksViewModel
        {
            get { return base.TasksViewModel; }
            set
            {
                base.TasksViewModel = value;
                ChangeSummaryViewButtons();
                // Reacts to any property change of the tasks view model, so the button follows
                // NeedRepair each time reading Tasks sets it.
                TasksViewModel.PropertyChanged += (o, args) => ChangeSummaryViewButtons();
            }
        }

        private void ChangeSummaryViewButtons()
        {
            ShowSecondarySummaryViewButton = TasksViewModel.NeedRepair;
        }

        public override bool IsConfigured
        {
            get { return false; }
        }

        public override System.Windows.Input.ICommand SetupCommand
        {
            get
            {
                // Each read of the property builds a new command object.
                return new RelayCommand(
                    param =>
                    {
                        var loginService = new LoginService();
                        // GetPassword short-circuits the settings check, and the settings method
                        // decides only when it returns false. The password value itself is
                        // discarded.
                        if (loginService.GetPassword(out _) ||
                            _applicationSettings.CheckConfiguredAndDirectToSetPasswordDialog())
                        {
                            var setupView = new SetupView
                            {
                                DataContext = new SetupViewModel(Service, _applicationSettings),
                                Owner = System.Windows.Application.Current.MainWindow
                            };
                            // ShowDialog blocks until the setup window closes, so the tasks view
                            // model is rebuilt only after the dialog is dismissed.
                            setupView.ShowDialog();
                            // Assigning through the setter re-runs the button update and
                            // subscription. The previous instance is disposed first, so its watcher
                            // stops.
                            TasksViewModel.Dispose();
                            TasksViewModel = new SoftwareMonitorTasksViewModel(Service, _applicationModel);
                        }
                    }
                    );
            }
        }
        
        public override System.Windows.Input.ICommand SecondaryButtonCommand
        {
            get
            {
                return new RelayCommand(
                    param =>
                    {
                        // The alert centre is opened for the injected application model's name.
                        _applicationSettings.OpenAlertCenter(_applicationModel.ApplicationName);
                    }
                    );
            }
        }

        public System.Windows.Input.ICommand LogCommand => new RelayCommand(
            param =>
            {
            }
        );

        private ISoftwareMonitor Service { get; set; }
    }
}
