using System;
using System.Collections.Generic;
using Intel.SBA.ServiceManager.Common;

namespace Intel.SBA.PCHealthCenter.Common
{
    /// <summary>
    /// Represents the configuration of Intel Health Center
    /// </summary>
    internal class HealthCenterConfiguration
    {
        /// <summary>
        /// The tasks list
        /// </summary>
        public IEnumerable<HealthCenterConfigurationItem> Items { get; set; }

        /// <summary>
        /// Represents the state of the alert notifications were configured
        /// </summary>
        public bool IsAlertsConfigured { get; set; }

        /// <summary>
        /// True if the configure pre-set was already applied, false otherwise
        /// </summary>
        public bool IsConfigured { get; set; }

        /// <summary>
        /// The time of day to run the weekly tasks
        /// </summary>
        public TimeSpan TimeOfDay { get; set; }

        /// <summary>
        /// The day of the week to run the weekly tasks
        /// </summary>
        public DayOfWeek DayOfWeek { get; set; }
    }
}
