/*
 * Connects the scheduling UI to the energy saver's WMI classes in the root\Intel_SBA namespace.
 * EnergySaverImpl reads the configuration status and the per-day tasks, turning minutes past
 * midnight into today's date-times, and writes tasks back one at a time. EnergySaverService,
 * exported through MEF as IEnergySaverService, merges those tasks with the UI data file's entries
 * on Load. On Save it sends only the items that differ from the current tasks, all under one
 * submission ID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Intel.SBA.Common;
using Intel.SBA.EnergySaver.Common.WMI;
using Intel.SBA.ServiceManager.Common;
using Intel.SBA.Utils;
using Configuration = Intel.SBA.Common.Configuration;

namespace Intel.SBA.EnergySaver.Common
{
    /// <summary>
    /// Energy saver class. Provides interface between the scheduling user interface and communication with SAMI service.
    /// </summary>
    public class EnergySaverImpl
    {
        /// <summary>
        /// The scope is set as a static on the WMI EnergySaver class, so all instances share it and
        /// each construction overwrites it. Load and Save build an instance before making any WMI
        /// call.
        /// </summary>
        public EnergySaverImpl()
        {
            // Initialize WMI scope.
            var scope =
                new System.Management.ManagementScope(@"root\Intel_SBA");
            WMI.EnergySaver.StaticScope = scope;
        }


        /// <summary>
        /// Returns the status of the first EnergySaver instance found. When the query yields null
        /// or no instances, the result is NotConfigured.
        /// </summary>
        public ConfigurationStatus GetConfigurationStatus()
        {
            var energySaverInstances = SbaServiceController.ServiceGetInstancesRestarter(WMI.EnergySaver.GetInstances);

            if (energySaverInstances != null)
            {
                foreach (WMI.EnergySaver energySaver in energySaverInstances)
                {
                    return (ConfigurationStatus)energySaver.ConfigurationStatus;
                }
            }

            return ConfigurationStatus.NotConfigured;
        }

        /// <summary>
        /// Projects each task instance into a configuration item. A negative minute count becomes a
        /// null time; otherwise the minutes are added to today's midnight, so 90 gives 01:30 today.
        /// The projection is lazy, so each enumeration repeats it and reads the clock again.
        /// </summary>
        public IEnumerable<EnergySaverConfigurationItem> Tasks()
        {
            var tasksCollectionWmi = SbaServiceController.ServiceGetInstancesRestarter(EnergySaverTasks.GetInstances);
            return tasksCollectionWmi.Cast<EnergySaverTasks>().Select(
                task => new EnergySaverConfigurationItem
                            {
                                DayOfWeek = (DayOfWeek)task.DayOfWeek,
                                IsSelected = task.IsSelected,
                                SleepTime = task.SleepTimeOfDayInMinutes < 0 ? (DateTime?)null : (DateTime.Now.Date.AddMinutes(task.SleepTimeOfDayInMinutes)),
                                WakeTime = task.WakeTimeOfDayInMinutes < 0 ? (DateTime?)null : (DateTime.Now.Date.AddMinutes(task.WakeTimeOfDayInMinutes))
                            });
        }

        /// <summary>
        /// Converts the item back to minutes past midnight and keeps only the time of day. For
        /// example, 22:15 on any date becomes 1335, and a null time becomes -1. The call runs
        /// inside ServiceRestarter, and a failing status is raised through ThrowOnError.
        /// </summary>
        public static void ScheduleTask(EnergySaverConfigurationItem task, string submissionID)
        {
            SbaServiceController.ServiceRestarter(() =>
            {
                var dayOfWeek = (int)task.DayOfWeek;
                var isSelected = task.IsSelected;
                var sleepTime = (task.SleepTime != null) ? task.SleepTime.Value.TimeOfDay.TotalMinutes : -1;

                var wakeTime = (task.WakeTime != null) ? task.WakeTime.Value.TimeOfDay.TotalMinutes : -1;

                var result = (Status)WMI.EnergySaver.ScheduleTask(dayOfWeek, isSelected, sleepTime, submissionID, wakeTime);
                result.ThrowOnError();
            });
        }

        public static readonly Guid ApplicationId = Configuration.GlobalApplicationInfo.EnergySaverGuid;
    }

    [Export(typeof(IEnergySaverService))]
    class EnergySaverService : IEnergySaverService
    {
        /// <summary>
        /// Decides which items Save may skip. Two unselected items for the same day are equal
        /// whatever their times, so an unselected Monday at 22:00/07:00 matches an unselected
        /// Monday with no times. Otherwise all four fields must match, or both arguments must be
        /// the same reference. The hash uses only the day, so items that are equal under either
        /// rule hash alike.
        /// </summary>
        internal class EnergySaverConfigurationItemFullComparer : IEqualityComparer<EnergySaverConfigurationItem>
        {
            public bool Equals(EnergySaverConfigurationItem x, EnergySaverConfigurationItem y)
            {
                if ((x != null) && (y != null) &&
                    (!x.IsSelected) && (!y.IsSelected) &&
                    (x.DayOfWeek.Equals(y.DayOfWeek)))
                {
                    return true;
                }

                return ((ReferenceEquals(x, y)) || ((x != null) && (y != null) &&
                    (x.IsSelected.Equals(y.IsSelected)) &&
                    (x.DayOfWeek.Equals(y.DayOfWeek)) &&
                    (x.SleepTime.Equals(y.SleepTime)) &&
                    (x.WakeTime.Equals(y.WakeTime))));
            }

            public int GetHashCode(EnergySaverConfigurationItem obj)
            {
                return obj.DayOfWeek.GetHashCode();
            }
        }



        public EnergySaverConfiguration Load()
        {
            return this.Load(false);
        }

        public EnergySaverConfiguration LoadDefaults()
        {
            return this.Load(true);
        }

        /// <summary>
        /// Builds one item per entry of the UI data file, so the file decides which days appear and
        /// in what order. With onlyDefaults the file's own values are used. When the service
        /// reports NotConfigured, every day is blank and unselected. Otherwise the WMI task for
        /// that day is copied, and a day without a task keeps the item's default values.
        /// IsConfigured is true only for the Configured status.
        /// </summary>
        public EnergySaverConfiguration Load(bool onlyDefaults)
        {
            var configuration = new EnergySaverConfiguration();

            var uiData = EnergySaverUiData.Load();
            var items = new List<EnergySaverConfigurationItem>();

            var energySaverImpl = new EnergySaverImpl();
            var tasks = energySaverImpl.Tasks();
            var configurationStatus = energySaverImpl.GetConfigurationStatus();

            configuration.IsConfigured = (configurationStatus == ConfigurationStatus.Configured);

            foreach (var defaultDataItem in uiData.DataItems)
            {
                var dataItem = new EnergySaverConfigurationItem();

                // Try to find a match to the default item in the WMI results
                var taskItem = tasks.Where(i => i.DayOfWeek == defaultDataItem.DayOfWeek).FirstOrDefault();
                if (onlyDefaults)
                {
                    dataItem.DayOfWeek = defaultDataItem.DayOfWeek;
                    dataItem.IsSelected = defaultDataItem.IsSelected;
                    dataItem.SleepTime = (defaultDataItem.SleepTimeOfDayInMinutes < 0) ? (DateTime?)null : (DateTime.Now.Date.AddMinutes(defaultDataItem.SleepTimeOfDayInMinutes));
                    dataItem.WakeTime = (defaultDataItem.WakeTimeOfDayInMinutes < 0) ? (DateTime?)null : (DateTime.Now.Date.AddMinutes(defaultDataItem.WakeTimeOfDayInMinutes));
                }
                else if (configurationStatus == ConfigurationStatus.NotConfigured)
                {
                    // Write a generic schedule if no tasks configured yet
                    dataItem.DayOfWeek = defaultDataItem.DayOfWeek;
                    dataItem.IsSelected = false;
                    dataItem.SleepTime = null;
                    dataItem.WakeTime = null;
                }
                else if (taskItem != null)
                {
                    dataItem.DayOfWeek = taskItem.DayOfWeek;    // Theoretically this could be different than the defaultDataItem.DayOfWeek but in practice should always be the same 
                    dataItem.IsSelected = taskItem.IsSelected;
                    dataItem.SleepTime = taskItem.SleepTime;
                    dataItem.WakeTime = taskItem.WakeTime;
                }
                else
                {
                    // No task for this day: it is shown unselected, under its own day.
                    dataItem.DayOfWeek = defaultDataItem.DayOfWeek;
                }

                items.Add(dataItem);
            }

            configuration.Items = items;
            // The minute increment always comes from the UI data file, whichever branch filled the
            // items.
            configuration.TimeOfDayMinuteIncrements = uiData.TimeOfDayMinuteIncrements;
            return configuration;
        }

        public void Save(EnergySaverConfiguration configuration)
        {

            var energySaverImpl = new EnergySaverImpl();
            var existingTasks = energySaverImpl.Tasks();

            // Except returns the configuration items that match no existing task under the full
            // comparer. As a set operation it also drops any item equal to an earlier one in the
            // same list. Only these items are scheduled, all under the one GUID created below for
            // this Save.
            var itemsToSave = configuration.Items.Except(existingTasks, new EnergySaverConfigurationItemFullComparer());

            string submissionID = System.Guid.NewGuid().ToString();
            foreach (var itemToSave in itemsToSave)
            {
                EnergySaverImpl.ScheduleTask(itemToSave, submissionID);
            }
        }
    }
}
