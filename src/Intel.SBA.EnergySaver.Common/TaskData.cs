/*
 * Per-day schedule data in two shapes. TaskData hides its minute and selection properties from
 * designers and editors, and its day setter checks the range. EnergySaverDataItem is the plain
 * entry read from the UI data file, holding minutes past midnight, where a negative value means no
 * time.
 */
using System;
using System.ComponentModel;
namespace Intel.SBA.EnergySaver.Common
{
    /// <summary>
    /// This api should no longer be used, due to tight coupling with DayOfWeek, and unnecessary properties.
    /// </summary>
    public class TaskData
    {
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private DayOfWeek _dayOfWeek;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public double WakeTimeOfDayInMinutes { get; set; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public double SleepTimeOfDayInMinutes { get; set; }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsSelected { get; set; }
        public DayOfWeek DayOfWeek
        {
            get
            {
                return _dayOfWeek;
            }
            set
            {
                // Enum.IsDefined accepts only the named days Sunday through Saturday, values 0 to
                // 6. So (DayOfWeek)7 throws here and leaves the stored day unchanged.
                if (!Enum.IsDefined(typeof(DayOfWeek), value))
                {
                    throw new ArgumentOutOfRangeException("DayOfWeek");
                }
                _dayOfWeek = value;
            }
        }
    }

    public class EnergySaverDataItem
    {
        public bool IsSelected { get; set; }
        public DayOfWeek DayOfWeek { get; set; }
        public double WakeTimeOfDayInMinutes { get; set; }
        public double SleepTimeOfDayInMinutes { get; set; }
    }
}
