using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Security;

using Intel.SBA.Common.Contracts;
using Intel.SBA.Utils;
using Intel.SBA.ServiceManager.Common;

namespace Intel.SBA.PCHealthCenter.Common
{
    /// <summary>
    /// Exported through MEF as the IHealthCenterService; the task lists it reads are static and
    /// shared by every instance.
    /// </summary>
    [Export(typeof(IHealthCenterService))]
    internal class HealthCenterService : IHealthCenterService
    {
        #region Constructor

        public HealthCenterService()
        {
            // If either task file fails to load, both lists fall back to empty so Load still
            // returns a configuration instead of throwing from composition.
            try
            {
                _application = new ApplicationModel();
                _intelTasks = IntelHealthCenterUiData.Load();
                _nonIntelTasks = NonIntelHealthCenterUiData.Load();
            }
            catch (Exception e)
            {
                _intelTasks = new HealthCenterUiData();
                _nonIntelTasks = new HealthCenterUiData();
                SbaLogger.Instance.Error(e);
            }
        }

        #endregion

        #region Members

        private const int DefaultTimeOfDay = 2;
        private const DayOfWeek DefaultDayOfWeek = DayOfWeek.Sunday;

        private static readonly object SynchRoot = new object();
        /// <summary>
        /// Static, so a fallback in one constructor replaces the lists seen by every instance
        /// created earlier.
        /// </summary>
        private static HealthCenterUiData _intelTasks = new HealthCenterUiData();
        private static HealthCenterUiData _nonIntelTasks = new HealthCenterUiData();
        private readonly IApplicationModel _application;

        /// <summary>
        /// Treats two items as equal when names match case-insensitively and either both are
        /// unselected or every schedule field matches. Two unselected items count as equal even if
        /// their intervals or commands differ.
        /// </summary>
        internal class HealthCenterConfigurationItemFullComparer : IEqualityComparer<HealthCenterConfigurationItem>
        {
            public bool Equals(HealthCenterConfigurationItem x, HealthCenterConfigurationItem y)
            {
                // A null name on one side only gives false, and a null y name with a non-null x
                // name throws when lowered.
                return x == y
                       || x != null
                       && y != null
                       && (
                           (x.Name == null && y.Name == null)
                           || (x.Name != null
                               && x.Name.ToLower()
                                   .Equals(y.Name.ToLower())))
                       && ((x.IsSelected == false && y.IsSelected == false)
                           || ((x.IsSelected.HasValue
                                   ? x.IsSelected.Value == (y.IsSelected ?? false)
                                   : !y.IsSelected.HasValue)
                               && x.RunInterval.Equals(y.RunInterval)
                               && x.TaskType.Equals(y.TaskType)
                               && x.DayOfWeek.Equals(y.DayOfWeek)
                               && x.TimeOfDay.Equals(y.TimeOfDay)
                               && string.Equals(x.ExecutionCommandPath, y.ExecutionCommandPath)
                               && string.Equals(x.ExecutionCommandArguments, y.ExecutionCommandArguments)));
            }

            public int GetHashCode(HealthCenterConfigurationItem obj)
            {
                // Throws for an item with a null name; it must agree with Equals, so only the
                // lowercased name is hashed.
                return obj.Name.ToLower().GetHashCode();
            }
        }

        /// <summary>
        /// Matches on the lowercased name only; both names must be non-null, or ToLower throws.
        /// </summary>
        internal class HealthCenterConfigurationItemNameComparer : IEqualityComparer<HealthCenterConfigurationItem>
        {
            public bool Equals(HealthCenterConfigurationItem x, HealthCenterConfigurationItem y)
            {
                return x == y
                       || x != null
                       && x.Name.ToLower()
                           .Equals(y.Name.ToLower());
            }

            public int GetHashCode(HealthCenterConfigurationItem obj)
            {
                return obj.Name.ToLower().GetHashCode();
            }
        }

        #endregion

        #region Properties

        public IApplicationModel Application
        {
            get { return _application; }
        }

        #endregion

        #region Methods

        public HealthCenterConfiguration Load()
        {
            return Load(false);
        }

        public HealthCenterConfiguration LoadDefaults()
        {
            return Load(true);
        }

        /// <summary>
        /// Builds the configuration shown to the user. With onlyDefaults, only the Windows Update
        /// task counts as configured, and it is forced unselected. The whole merge runs under
        /// SynchRoot and changes copies of the items of the shared static task lists.
        /// </summary>
        private static HealthCenterConfiguration Load(bool onlyDefaults)
        {
            var configuration = new HealthCenterConfiguration();

            lock (SynchRoot)
            {
                //resolve issue SPECTR # 1636251467
                //TORTERIO Lite POSTR000010374402 : HCT_NON_ADMIN_PC_FREEZES
                //in case of non-admin user data should be loaded from local applications data folder (user specific)
                var healthCenterImpl = new HealthCenterImpl();

                //get the Windows Update task which will have the TimeOfDay and DayOfWeek values  
                HealthCenterConfigurationItem windowsUpdateTask = healthCenterImpl.Tasks().ToList().Find(task => task.TaskType.Equals(TaskType.WindowsUpdate));

                // collect the configured tasks, or only the Windows Update task for defaults
                List<HealthCenterConfigurationItem> configuredTasks;
                if (onlyDefaults)
                {
                    configuredTasks = new List<HealthCenterConfigurationItem>();
                    if (windowsUpdateTask != null)
                    {
                        // This changes the same item object that is later checked for
                        // windowsUpdateDisabled, so defaults always see it as unselected.
                        windowsUpdateTask.IsSelected = false;
                        configuredTasks.Add(windowsUpdateTask);
                    }
                }
                else
                {
                    configuredTasks = healthCenterImpl.Tasks().ToList();
                }

                // only Windows Update in the config, should be disabled
                bool windowsUpdateDisabled = configuredTasks.Count() == 1 && windowsUpdateTask != null && (!windowsUpdateTask.IsSelected.GetValueOrDefault() || !windowsUpdateTask.IsSelected.HasValue);

                // tasks that run neither daily nor weekly are moved to the weekly run interval
                foreach (HealthCenterConfigurationItem configuredTask in configuredTasks.Where(t => t.RunInterval != TaskFrequency.Daily && t.RunInterval != TaskFrequency.Weekly))
                {
                    // Any interval other than daily or weekly is coerced here, so later code only
                    // sees those two values.
                    configuredTask.RecommendedRunInterval = TaskFrequency.Weekly;
                    configuredTask.RunInterval = TaskFrequency.Weekly;
                }

                // combine Intel Tasks with the non-Intel and ISV extensible tasks
                List<HealthCenterConfigurationItem> tasksData = _intelTasks.HealthCenterTasks.Select(task => task.Copy()).ToList();
                HealthCenterConfigurationItem stressTask;
                //POSTR000010401840 - PC Health Center configured tasks are not in sync with Task Scheduler's task entries 
                //remove the stress test variant that does not apply to this OS version
                if (WindowsVersion.Version > Intel.SBA.Utils.Version.EarlierVersion)
                {
                    // Only one of the two stress test variants applies to the running OS; the
                    // other is dropped so the UI matches what the scheduler holds.
                    stressTask = tasksData.Find(t => t.TaskType.Equals(TaskType.CpuMemoryStressTest));
                }
                else
                {
                    stressTask = tasksData.Find(t => t.TaskType.Equals(TaskType.MemoryCpuStressTest));
                }
                // When no variant is found, Remove(null) just returns false.
                tasksData.Remove(stressTask);

                //POSTR000010532705
                // WindowsDefrag and NonIntel Defrag are not working when switch is on
                IntPtr oldValue = new IntPtr();
                // File system redirection is turned off so File.Exists sees the real system paths
                // of extension tasks under WOW64. It must be reverted afterwards, or the rest of
                // this thread keeps running without redirection.
                WindowsRedirectionHelper.Wow64DisableWow64FsRedirection(ref oldValue);

                //POSTR000010549303 
                //Implementation to make recommended attribute work for non-Intel task. 
                //If file of extensible task is doesnot exist then remove it from tasks pool. From Next time this recommended attribute will work.
                var nonIntelTaskData = _nonIntelTasks.HealthCenterTasks.Where(
                    task => task.TaskType != TaskType.NonIntel
                    || File.Exists(
                        Environment.ExpandEnvironmentVariables(
                            task.ExecutionCommandPath))).Select(task => task.Copy()).ToList();

                WindowsRedirectionHelper.Wow64RevertWow64FsRedirection(oldValue);

                tasksData.AddRange(nonIntelTaskData);
                IEnumerable<HealthCenterConfigurationItem> isvTasksData = healthCenterImpl.IsvTasks();
                tasksData.AddRange(isvTasksData);
                // Applies priorities and recommendations by GUID to every merged task before the
                // selection flags are computed from IsTaskRecommended.
                LoadSortOrderAndIsRecommendedToTasks(ref tasksData);

                // join configuredTasks with tasksData to add LastTimeTaskRun, NextTimeScheduled and run times, and update status
                IEnumerable<HealthCenterConfigurationItem> healthCenterTasksData = configuredTasks.Join(
                    tasksData,
                    task => task.Name.ToLower(),
                    defaultTask => defaultTask.Name.ToLower(),
                    (task, defaultTask) => new HealthCenterConfigurationItem
                    {
                        Name = task.Name,
                        TaskType = task.TaskType,
                        LastTimeTaskRun = task.Status != TaskStatus.Disabled && !task.Ignore ? task.LastTimeTaskRun : null,
                        NextTimeScheduled = task.NextTimeScheduled,
                        ExecutionCommandPath = task.ExecutionCommandPath,
                        ExecutionCommandArguments = task.ExecutionCommandArguments,
                        IsSelected = true,
                        RunInterval = task.RunInterval,
                        Status = task.Status,
                        RecommendedRunInterval = defaultTask.RecommendedRunInterval,
                        IsTaskRecommended = defaultTask.IsTaskRecommended,
                        SortOrder = defaultTask.SortOrder,
                        Help = defaultTask.Help,
                        DayOfWeek = task.DayOfWeek,
                        TimeOfDay = task.TimeOfDay,
                        Ignore = task.Ignore
                    });

                TaskStatus windowsUpdateStatus = healthCenterImpl.GetConfigurationStatus();

                // determine if nothing is configured yet, so the defaults apply
                bool notConfigured = windowsUpdateStatus == TaskStatus.None || onlyDefaults ? true : windowsUpdateDisabled;

                // set the IsSelected and status for each task
                foreach (HealthCenterConfigurationItem healthCenterTask in tasksData)
                {
                    // This variable is true when the task is NOT enabled on this machine, and such
                    // tasks are marked Unsupported.
                    bool notEnabled = !HealthCenterImpl.IsTaskEnabled(healthCenterTask.Name, healthCenterTask.TaskType);

                    healthCenterTask.Status = (healthCenterTask.Status == TaskStatus.Unsupported) || notEnabled ? TaskStatus.Unsupported : TaskStatus.NotConfigured;
                    healthCenterTask.IsSelected = notConfigured && (healthCenterTask.Status != TaskStatus.Unsupported) && healthCenterTask.IsTaskRecommended;

                    //Update the run interval as old ones are out of date
                    healthCenterTask.RunInterval = healthCenterTask.RecommendedRunInterval;
                }

                // build uinon of HealthCenterTaskData to cover case of configured task with no uiData and vice-versa
                var nameComparer = new HealthCenterConfigurationItemNameComparer();
                // Union keeps the first item for each name. Joined items win over raw configured
                // tasks, and those win over the UI data entries, so every task appears exactly
                // once.
                healthCenterTasksData = healthCenterTasksData.Union(configuredTasks, nameComparer).Union(tasksData, nameComparer);

                configuration.Items = healthCenterTasksData.ToList();
                configuration.TimeOfDay = TimeSpan.FromHours(DefaultTimeOfDay);
                configuration.DayOfWeek = DefaultDayOfWeek;

                // Treated as unconfigured, so the default schedule of Sunday at 02:00 stays in
                // place.
                if (notConfigured)
                {
                    configuration.IsConfigured = false;
                }
                else
                {
                    configuration.IsConfigured = true;
                    // The schedule time comes from the first selected item in union order.
                    var selectedConfigurationsWithTimeOfDay = configuration.Items.FirstOrDefault(task => task.IsSelected.GetValueOrDefault() && task.IsSelected.HasValue);
                    if (selectedConfigurationsWithTimeOfDay != null)
                    {
                        configuration.TimeOfDay = selectedConfigurationsWithTimeOfDay.TimeOfDay;
                        configuration.DayOfWeek = selectedConfigurationsWithTimeOfDay.DayOfWeek;
                    }
                }

                // when no task is configured, select the recommended ones among the unconfigured tasks
                if (!configuration.Items.Any(tmpItem => tmpItem != null
                                                        && tmpItem.Status != TaskStatus.NotConfigured
                                                        && !tmpItem.Status.Equals(TaskStatus.Unsupported)))
                {
                    IEnumerable<HealthCenterConfigurationItem> recommendedTasks =
                        configuration.Items.Where(task => task != null &&
                                                          task.Status == TaskStatus.NotConfigured);
                    foreach (HealthCenterConfigurationItem recommendedTask in recommendedTasks)
                    {
                        recommendedTask.IsSelected = recommendedTask.IsTaskRecommended;
                    }
                }
            }

            return configuration;
        }

        /// <summary>
        /// Load Sort order and IsRecommeded state to tasks data
        /// </summary>
        /// <param name="defaultTasksData">defaultTasksData data</param>
        private static void LoadSortOrderAndIsRecommendedToTasks(ref List<HealthCenterConfigurationItem> defaultTasksData)
        {
            if (defaultTasksData == null || defaultTasksData.Count == 0)
                return;
            try
            {
                var orderAndDefaultData = HealthCenterOrderAndDefaultData.Load();
                if (orderAndDefaultData.TaskPrioritiesAndIsRecommended != null && orderAndDefaultData.TaskPrioritiesAndIsRecommended.Count > 0)
                {
                    foreach (var taskPriorityAndIsRecommended in orderAndDefaultData.TaskPrioritiesAndIsRecommended)
                    {
                        foreach (var task in defaultTasksData)
                        {
                            if (task.Guid == taskPriorityAndIsRecommended.TaskGuid)
                            {
                                task.IsTaskRecommended = taskPriorityAndIsRecommended.IsRecommended;
                                task.SortOrder = taskPriorityAndIsRecommended.Priority;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SbaLogger.Instance.Warning(ex);
            }

        }
        /// <summary>
        /// Schedules only the items that differ from what is already scheduled. Unselected items
        /// that have no current task are skipped, and each remaining task is passed to the
        /// scheduler one at a time.
        /// </summary>
        public void Save(HealthCenterConfiguration configuration, SecureString password)
        {
            SbaLogger log = SbaLogger.Instance;

            //resolve issue SPECTR # 1636251467
            //TORTERIO Lite POSTR000010374402 : HCT_NON_ADMIN_PC_FREEZES
            //in case of non-admin user all data should be loaded from local applications data folder (user specific)
            var healthCenterImpl = new HealthCenterImpl();

            // get current tasks
            IEnumerable<HealthCenterConfigurationItem> currentTasks = healthCenterImpl.Tasks();

            // filter out the non-scheduled, already set as expected
            List<HealthCenterConfigurationItem> currentManualAndUnknownTasks = currentTasks.Where(item => item.Status != TaskStatus.NotConfigured
                                                                                                    && item.Status != TaskStatus.None).ToList();

            // exclude configurations that match the current scheduled tasks
            IEnumerable<HealthCenterConfigurationItem> configuredTasks = configuration.Items.Except(currentManualAndUnknownTasks,
                                                                                               new HealthCenterConfigurationItemFullComparer());

            // list of current tasks
            var tasksList = configuration.Items.ToList();

            // configuration items that have no current task
            IEnumerable<HealthCenterConfigurationItem> manualTasks = configuration.Items.Except(currentTasks, new HealthCenterConfigurationItemNameComparer());

            // A null IsSelected counts as unselected here.
            IEnumerable<HealthCenterConfigurationItem> isSelectedFalseTasks = manualTasks.Where(task => task.IsSelected != true);

            // remove the unselected items without a current task from the tasks to configure
            configuredTasks = configuredTasks.Except(isSelectedFalseTasks, new HealthCenterConfigurationItemNameComparer());

            List<HealthCenterConfigurationItem> configuredTasksList = configuredTasks.ToList();

            // create a copy of all the tasks that are going to be configured
            List<HealthCenterConfigurationItem> configuredTasksWithUpdatedTimeOfDay = configuredTasksList.ToList();

            //sequentially call service to set up tasks
            foreach (HealthCenterConfigurationItem task in configuredTasksList)
            {
                  HealthCenterImpl.ScheduleTask(password, task);
            }
        }
        #endregion
    }
}
