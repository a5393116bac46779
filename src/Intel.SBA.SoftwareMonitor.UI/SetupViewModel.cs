/*
 * Setup screen view model for the software monitor. The constructor builds the details view model
 * and wires tab changes to the subtitle, the information text and Restore Defaults visibility. It
 * also restores defaults when every task is disabled and no changed save has yet succeeded in this
 * process. SaveCommand validates the alerts fields, then runs the save inside a progress dialog:
 * it gets a password and caps the selection at 15 items. It writes the list to the service only
 * when it differs from the service's current list, then saves alerts and closes the window.
 * RestoreDefaultsCommand applies default selections from the order-and-default data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Intel.SBA.Common.UI;
using Intel.SBA.Common.UI.Properties;
using System.Windows.Input;
using Intel.SBA.SoftwareMonitor.Common;
using System.Collections.ObjectModel;
using Intel.SBA.Common.UI.ViewModels;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.Utils;
using Intel.SBA.Common.UI.Controls;
using System.Windows;
using Intel.SBA.Common.Contracts;
using Intel.SBA.Common.Configuration;
using Intel.SBA.Common.UI.Extentions;
using Intel.SBA.Common.UI.Contracts;
using Intel.SBA.SoftwareMonitor.UI.ViewModel;


namespace Intel.SBA.SoftwareMonitor.UI
{
    class SetupViewModel : SetupViewModelBase<SetupDetailsViewModel>
    {
        /// <summary>
        /// Both texts are read from resources once, when the type is initialized.
        /// </summary>
        private static readonly string SetupMonitoringInfoText = Resources.swiNFOtEXT;
        private static readonly string SetupAlertsInfoText = Resources.SetupAlertsInfoText;
        /// <summary>
        /// Save accepts at most this many selected items. With 16 selected it warns, logs and
        /// returns without writing, saving alerts or closing the window.
        /// </summary>
        private const int MaxSupportedSwToMonitor = 15;

        public ISoftwareMonitor Service
        {
            get;
            set;
        }

        private readonly IApplicationSettings _applicationSettings;

        public SetupViewModel(ISoftwareMonitor service, IApplicationSettings applicationSettings)
        {
            _applicationSettings = applicationSettings;
            Service = service;

            DetailsViewModel = new SetupDetailsViewModel(Service, applicationSettings)
            {
                SelectedTabChanged = (arg) =>
                {
                    // The passed title is applied first and then replaced for tabs 0 and 1, so
                    // only other indexes keep it.
                    SetupSubTitle2 = arg;               
                    //Set subtitle as per selected tab
                    if (DetailsViewModel.TabsSelectedIndex == 0)
                    {
                        SetupSubTitle2 = Resources.MONITORING_;
                        SetupInformation = SetupMonitoringInfoText;
                        RestoreDefaultsIsVisible = true;
                    }

                    if (DetailsViewModel.TabsSelectedIndex == 1)
                    {
                        SetupSubTitle2 = Resources.ALERTS_;
                        SetupInformation = SetupAlertsInfoText;
                        // Restore Defaults shows on the monitoring tab and hides on alerts, and
                        // other indexes leave its visibility unchanged.
                        RestoreDefaultsIsVisible = false;
                    }
                }
            };
            
            SetupTitle = Resources.Software_Monitor;
            SetupSubTitle2 = Resources.MONITORING_;
            SetupInformation = SetupMonitoringInfoText;
            AppletIcon = this.GetType().Assembly.SetBitmap("/View/Images/app-icon_security_120.png");
            SaveEnabled = true;

            // Reading Tasks here runs the first service query, so a not-found warning can appear
            // while the view model is being constructed.
            if (Tasks != null && Tasks.Count > 0)
            {
                //If none of the software is monitored restore defaults.
                //Note: restore defaults when no software from the known software DB is monitored. This means:
                //In the first visit - if no monitored software is present restore defaults,
                //In the second and on... visits - if the client has ever pressed the restore defaults button, 
                //the sensors that have status SOFTWARE_DISABLE will remain not checked
                bool allSoftwareDisable = Tasks.All(softwareMonitorTaskViewModel => softwareMonitorTaskViewModel.Status == SoftwareState.Disabled);
                // Because _setupChanged is static, one successful changed save stops this
                // automatic restore for every later instance in the process.
                if (allSoftwareDisable && !_setupChanged)
                {
                    RestoreDefaults();
                }
            }
        }

        /// <summary>
        /// Shared by all instances and set only when SetMonitoredSoftwares succeeds for a changed
        /// list.
        /// </summary>
        private static bool _setupChanged = false;

        public ObservableCollection<SoftwareMonitorTaskViewModel> Tasks
        {
            get
            {
                return DetailsViewModel.Tasks;
            }
        }

        /// <summary>
        /// Compares by position, so the same items in another order count as changed. It returns
        /// true at the first difference in count, executable name, type or application name. It
        /// also returns true when the current entry is "fhsvc" and the previous entry at that index
        /// has Unknown state, so two otherwise equal lists with such an entry still count as
        /// changed.
        /// </summary>
        private bool HasSWChanged(IEnumerable<Software> monitoredSw, IEnumerable<Software> prevMonitoredSw)
        {
            //Check if number of monitored SW has changed
            if(monitoredSw.Count() != prevMonitoredSw.Count())
            {
                return true;
            }

            for (int i = 0; i < monitoredSw.Count(); i++)
            {
                //Check if there is any difference in executable names or types or application names or if a monitoring software service has been deleted
                if ((monitoredSw.ElementAt(i).ExecutableName != prevMonitoredSw.ElementAt(i).ExecutableName) ||
                    (monitoredSw.ElementAt(i).Type != prevMonitoredSw.ElementAt(i).Type) ||
                    (monitoredSw.ElementAt(i).ApplicationName != prevMonitoredSw.ElementAt(i).ApplicationName))
                {
                    return true;
                }

                //Check if alerting service was placed OFF or ON on the setup screen and that new service state was not result of its original state change due to Security Setup app actions
                if (monitoredSw.ElementAt(i).ExecutableName == "fhsvc" && prevMonitoredSw.ElementAt(i).State == SoftwareState.Unknown)
                {
                    return true;
                }
            }
            return false;
        }

        public override ICommand SaveCommand
        {
            get
            {
                // A new command is built on each read of the property, and it can execute only
                // while the alerts view model is valid.
                return new RelayCommand<Window>((Window param) =>
                {
                    // The save work is a delegate handed to the progress dialog along with the
                    // window.
                    Action<Window> save = (wnd) =>
                    {
                        var login = new LoginService();
                        System.Security.SecureString password = null;
                        // Save continues when a password is obtained or when the settings check
                        // returns true. In the second case the password is whatever GetPassword
                        // left in its out argument. Otherwise nothing is saved and the window
                        // stays open.
                        if (
                            (login.GetPassword(out password) ||
                             _applicationSettings.CheckConfiguredAndDirectToSetPasswordDialog()))
                        {
                            // Only tasks whose nullable IsSelected is exactly true are kept, and
                            // null and false are left out.
                            List<Software> monitoredSoftware =
                                (from task in Tasks
                                 where task.SoftwareModel.IsSelected != null && task.SoftwareModel.IsSelected == true
                                 select task.SoftwareModel).ToList();

                            //Check if there are to many selected software to be monitored
                            if (monitoredSoftware.Count > MaxSupportedSwToMonitor)
                            {
                                MessageBoxView.Warn(LocalizedMessages.GetMessage(MessagesId.SwMonitorAttempingToMonitorMoreThanMax));
                                SbaLogger.Instance.SupportInfo(MessagesId.SwMonitorAttempingToMonitorMoreThanMax);
                                return;
                            }

                            //Save only software settings that are different from original
                            IEnumerable<Software> prevMonitoredSw;
                            Service.GetMonitoredSoftwares(out prevMonitoredSw);

                            // Unchanged lists skip the service write and save only the alerts
                            // settings, leaving _setupChanged as it was.
                            if (HasSWChanged(monitoredSoftware, prevMonitoredSw))
                            {
                                Status status = Service.SetMonitoredSoftwares(password, monitoredSoftware);

                                if (status != Status.NoError)
                                {
                                    // Two specific status codes map to the tampering and
                                    // service-not-registered messages, and every other failure
                                    // shows the generic send error. On any failure the alerts are
                                    // not saved.
                                    if ((int)status == -2146893812 || (int)status == -2146893811)
                                    {
                                        MessagesId messageId;

                                        if ((int)status == -2146893812)
                                        {
                                            messageId = MessagesId.TamperingDetected;
                                        }
                                        else
                                        {
                                            messageId = MessagesId.ServiceNotRegistered;
                                        }
                                        MessageBoxView.Error(String.Format(LocalizedMessages.GetMessage(messageId),
                                            GlobalApplicationInfo.ProductName));
                                        SbaLogger.Instance.Error(string.Format(LocalizedMessages.GetUnlocalizedMessage(messageId),
                                            GlobalApplicationInfo.NonLocalizedProductName));
                                    }
                                    else
                                    {
                                        MessageBoxView.Error(String.Format(LocalizedMessages.GetMessage(MessagesId.UnableToSendASequencToTheBehavior), ProductName));
                                        SbaLogger.Instance.Error(string.Format(LocalizedMessages.GetUnlocalizedMessage(MessagesId.UnableToSendASequencToTheBehavior), GlobalApplicationInfo.NonLocalizedProductName));
                                    }
                                }
                                else
                                {
                                    // Alerts are saved with the same password only after the
                                    // service write succeeds.
                                    DetailsViewModel.AlertsViewModel.Save(password);
                                    _setupChanged = true;
                                }
                            }
                            else
                            {
                                DetailsViewModel.AlertsViewModel.Save(password);
                            }

                            // The window closes after every attempt that passed the password and
                            // count checks, including a failed service write. The close is queued
                            // on the window's dispatcher rather than called directly.
                            if (wnd != null)
                            {
                                wnd.Dispatcher.BeginInvoke(new Action(wnd.Close));
                            }
                        }
                    };
                    try
                    {
                        // Fields are revalidated first so IsValid reflects current input. When
                        // they are invalid, no dialog opens and nothing is saved.
                        DetailsViewModel.AlertsViewModel.InvalidateFields();
                        if (DetailsViewModel.AlertsViewModel.IsValid)
                        {
                            var dialog = new ProgressBarDialogView(save, param)
                                         {
                                             DataContext = new ProgressBarDialogViewModel(),
                                             Owner = param
                                         };

                            dialog.ShowDialog();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from building or showing the dialog are logged with a support
                        // code and not shown to the user.
                        SbaLogger.Instance.Error(ex, SupportInfo.SwMonitorSettingsFails);
                    }
                },
                param => DetailsViewModel.AlertsViewModel.IsValid);
            }
        }

        public override ICommand RestoreDefaultsCommand
        {
            get
            {
                return new RelayCommand((object param) =>
                {
                    RestoreDefaults();
                });
            }
        }

        /// <summary>
        /// For each default entry, in the order the list getter sorts them, the first task with the
        /// same GUID gets IsSelected set to DefaultToMonitor. Tasks without an entry and entries
        /// without a task are left alone: entries A true and B false against tasks A and C select A
        /// and leave C unchanged. An exception is logged and keeps any assignments made before it.
        /// </summary>
        private void RestoreDefaults()
        {
            try
            {
                SoftwareMonitorOrderAndDefaultData softwareMonitorOrderAndDefaultData = SoftwareMonitorOrderAndDefaultData.Load();

                if (softwareMonitorOrderAndDefaultData.SoftwarePriorityAndDefaultToMonitor != null && softwareMonitorOrderAndDefaultData.SoftwarePriorityAndDefaultToMonitor.Count > 0)
                {
                    foreach (SoftwarePriorityAndDefaultToMonitor softwareDefault in softwareMonitorOrderAndDefaultData.SoftwarePriorityAndDefaultToMonitor)
                    {
                        bool found = false;
                        // The found flag ends the scan at the first match, so if two tasks share a
                        // GUID only the earlier one is set.
                        for (int i = 0; i < Tasks.Count && !found; i++)
                        {
                            SoftwareMonitorTaskViewModel taskModel = Tasks[i];
                            if (taskModel.Guid == softwareDefault.ApplicationGUID)
                            {
                                taskModel.IsSelected = softwareDefault.DefaultToMonitor;
                                found = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SbaLogger.Instance.Error(ex);
            }
        }

    }
}
