using System;

namespace DraviBex.Utils
{
    public static class FormatTime
    {
        /// <summary>
        /// From a day on, the long format with days and hours; under a day, the short one with
        /// hours and minutes.
        /// </summary>
        public static string FormatAuto(TimeSpan span, string shortFormat, string longFormat)
        {
            return span.TotalDays >= 1
                ? string.Format(longFormat, span.Days, span.Hours)
                : string.Format(shortFormat, span.Hours, span.Minutes);
        }
    }
}
