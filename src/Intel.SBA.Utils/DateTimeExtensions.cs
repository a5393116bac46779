using System;
using System.Globalization;

namespace Intel.SBA.Utils
{
    public static class DateTimeExtensions
    {
        // Magic date that equals to "not initialized" in BIOS
        private static readonly DateTime MinValue = new DateTime(1900, 1, 1);

        /// <summary>
        /// Formats date for task time.
        /// </summary>
        /// <param name="dt">The date to be formatted</param>
        /// <returns>Task friendly text representation of date-time</returns>
        public static string ToTaskTime(this DateTime dt)
        {
            // Only dates after 1900-01-01 are shown as short date and time in the current culture;
            // that date and anything earlier render as "--".
            return dt.CompareTo(MinValue) > 0 ? dt.ToString("g", CultureInfo.CurrentCulture) : "--";
        }
    }
}
