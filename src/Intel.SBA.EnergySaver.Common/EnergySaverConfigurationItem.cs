/*
 * One weekday's schedule entry: a selected flag plus optional wake and sleep times, where null
 * means no time.
 */
using System;

namespace Intel.SBA.EnergySaver.Common
{
    public class EnergySaverConfigurationItem
    {
        public bool IsSelected { get; set; }
        public DayOfWeek DayOfWeek { get; set; }
        public DateTime? WakeTime { get; set; }
        public DateTime? SleepTime { get; set; }
    }
}
