/*
 * Supplies the setup screen's tab content. Tasks builds its list of task view models once, on
 * first read, from MonitoredSoftware. MonitoredSoftware asks the service on every read, merges the
 * monitored list with ISV data, and warns when some software was not found. The class also owns
 * the alerts view model and turns the selected tab index into a title passed to
 * SelectedTabChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Intel.SBA.Common.UI;
using Intel.SBA.SoftwareMonitor.Common;
using Intel.SBA.Common.UI.ViewModels;
using Intel.SBA.Common.Contracts;
using Intel.SBA.Common.Configuration;
using Intel.SBA.Utils;
using Intel.SBA.Common.UI.Controls;
using Intel.SBA.Common.UI.Contracts;
using Intel.SBA.Common.UI.Properties;
using Intel.SBA.SoftwareMonitor.UI.ViewModel;


namespace Intel.SBA.SoftwareMonitor.UI
{
    class SetupDetailsViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds only the latest MonitoredSoftware result, and each read of that property
        /// recomputes it.
        /// </summary>
        IEnumerable<Software> _monitoredSoftware;
        /// <summary>
        /// Filled once by Tasks and then kept, so later reads do not see changes made on the
        /// service.
        /// </summary>
        ObservableCollection<SoftwareMonitorTaskViewModel> _tasks = null;
        int _tabsSelectedIndex;

        public AlertsViewModel AlertsViewModel
        {
            get;
            set;
        }

        public SetupDetailsViewModel(ISoftwareMonitor service, IApplicationSettings applicationSettings)
        {
            Service = service;
            // Tied to the software monitor's application ID, with a new settings view taken from
            // the application settings.
            AlertsViewModel = new AlertsViewModel(SoftwareMonitorImpl.ApplicationId)
                              {
                                  GenerateNewApplicationSettingsView = applicationSettings.GenerateNewApplicationSettingsView()
                              };
        }

       
        public ObservableCollection<SoftwareMonitorTaskViewModel> Tasks
        {
            get
            {
                if (_tasks == null)
                {
                    // Because the list is built only here, the service query and any not-found
                    // warning happen once per instance along this path.
                    _tasks = new ObservableCollection<SoftwareMonitorTaskViewModel>((from software in MonitoredSoftware
                                                                                     select new SoftwareMonitorTaskViewModel(software)));
                }

                return _tasks;
            }
        }

        public IEnumerable<Software> MonitoredSoftware
        {
            get
            {
                IEnumerable<Software> monitoredSw;
                Service.GetMonitoredSoftwares(out monitoredSw);

                IEnumerable<SoftwareData> isvSoftwareMonitorData = Service.GetIsvSwMonitorData();    

                bool allSoftwaresFound = true;
                // The initial true is replaced by GetAllSoftwares through the out argument.
                _monitoredSoftware =
                    SoftwareMonitorCommonViewModel.GetAllSoftwares(monitoredSw.ToList(),
                                                                   isvSoftwareMonitorData.ToList(),
                                                                   out allSoftwaresFound);

                if (!allSoftwaresFound)
                {
                    // The user gets the localized text and product name, while the log gets the
                    // unlocalized text and product name.
                    string message = String.Format(LocalizedMessages.GetMessage(MessagesId.SomeSoftwaresNotFound), ProductName);
                    SbaLogger.Instance.Error(string.Format(LocalizedMessages.GetUnlocalizedMessage(MessagesId.SomeSoftwaresNotFound), GlobalApplicationInfo.NonLocalizedProductName));
                    MessageBoxView.Warn(message);
                }

                return _monitoredSoftware;
            }
        }

        private ISoftwareMonitor Service
        {
            get;
            set;
        }

        public Action<String> SelectedTabChanged { get; set; }

        public int TabsSelectedIndex
        {
            get
            {
                return _tabsSelectedIndex;
            }

            set
            {
                _tabsSelectedIndex = value;
                // Without a subscriber the index is still stored, but no title is raised.
                if (SelectedTabChanged != null)
                {
                    // 0 gives the monitoring title, 1 the alerts title, and any other value, such
                    // as -1 or 2, the setup title.
                    switch (_tabsSelectedIndex)
                    {
                        case 0:
                            {
                                SelectedTabChanged.Invoke(Resources.MONITORING);
                                break;
                            }
                        case 1:
                            {
                                SelectedTabChanged.Invoke(Resources.ALERTS_);
                                break;
                            }
                        default:
                            {
                                SelectedTabChanged.Invoke(Resources.SETUP);
                                break;
                            }
                    }
                }
            }
        }

    }
}
