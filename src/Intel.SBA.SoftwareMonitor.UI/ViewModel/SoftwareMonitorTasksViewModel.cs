/*
 * Exports the monitoring application's task list through MEF. The constructor sets the application
 * status from its current severity and starts a message watcher keyed by the application id. Each
 * arriving message updates that status when its id matches and raises a change for Tasks, so
 * bindings read the list again. Tasks rebuilds everything on each read: it queries the service,
 * merges the results through GetAllSoftwares, wraps each entry, updates NeedRepair and filters to
 * the selected entries. Dispose stops and releases the watcher.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using Intel.SBA.Common;
using Intel.SBA.Common.Contracts;
using Intel.SBA.Common.UI;
using Intel.SBA.ServiceManager;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.SoftwareMonitor.Common;

#endregion

namespace Intel.SBA.SoftwareMonitor.UI.ViewModel
{
    [Export]
    internal sealed class SoftwareMonitorTasksViewModel : ViewModelBase, IDisposable
    {
        private readonly MessageEventWatcherImpl _watcher;
        private bool _needRepair;

        [ImportingConstructor]
        public SoftwareMonitorTasksViewModel(ISoftwareMonitor service, ApplicationModel application)
        {
            Service = service;
            Application = application;
            Application.Status = GetApplicationSeverity(SoftwareMonitorImpl.ApplicationId);
            _watcher = new MessageEventWatcherImpl(SoftwareMonitorImpl.ApplicationId.ToString());
            _watcher.EventArrived += HandleAlert;
            // Started only after the handler is attached, so no message arrives before HandleAlert
            // is subscribed.
            _watcher.Start();
        }

        private void HandleAlert(SbaMessage alert)
        {
            if (alert.ApplicationId == SoftwareMonitorImpl.ApplicationId)
            {
                Application.Status = SeverityToStatusConverter(alert.ApplicationSeverityLevel);
            }
            // Raised for every message, including those for other ids, so each one makes bindings
            // read Tasks again and recalculate NeedRepair.
            NotifyPropertyChanged("Tasks");
        }

        public ObservableCollection<SoftwareMonitorTaskViewModel> Tasks
        {
            get
            {
                var allTasks = new ObservableCollection<SoftwareMonitorTaskViewModel>
                    (MonitoredSoftware.Select(software => new SoftwareMonitorTaskViewModel(software)));
                // A side effect of reading Tasks. It is true when any wrapped service entry landed
                // in the failed case, which can happen only for selected entries.
                NeedRepair = allTasks.Any(task => task.IsFailed && task.SoftwareModel.Type == SoftwareType.Service);

                // When nothing is selected, the full list is returned, so the view shows every
                // entry rather than an empty list. Otherwise only the selected entries remain.
                if (allTasks.All(task => task.SoftwareModel.IsSelected == null || !task.SoftwareModel.IsSelected.Value))
                {
                    return allTasks;
                }
                var tasks = new ObservableCollection<SoftwareMonitorTaskViewModel>();
                foreach (
                        SoftwareMonitorTaskViewModel task in
                                allTasks.Where(
                                        task =>
                                        task.SoftwareModel.IsSelected != null && task.SoftwareModel.IsSelected.Value))
                {
                    tasks.Add(task);
                }
                return tasks;
            }
        }

        public List<Software> MonitoredSoftware
        {
            get
            {
                IEnumerable<Software> monitoredSoftware;
                // monitoredSoftware is passed to ToList, so a null result from the service would
                // throw here.
                Service.GetMonitoredSoftwares(out monitoredSoftware);
                bool xmlSucceded;
                // Each read queries the service and reloads the XML files; the xmlSucceded result
                // is discarded.
                return SoftwareMonitorCommonViewModel.GetAllSoftwares(monitoredSoftware.ToList(),
                                                                      Service.GetIsvSwMonitorData().ToList(),
                                                                      out xmlSucceded);
            }
        }

        private ISoftwareMonitor Service { get; set; }

        private IApplicationModel Application { get; set; }

        public void Dispose()
        {
            // Stops the watcher before releasing it. SummaryViewModel calls this before replacing
            // the instance.
            _watcher.Stop();
            _watcher.Dispose();
        }

        public bool NeedRepair
        {
            get { return _needRepair; }
            set
            {
                _needRepair = value;
                NotifyPropertyChanged("NeedRepair");
            }
        }
    }
}
