using System;

namespace DraviBex.Utils
{
    public static class FormatTime
    {
        /// <summary>
        /// Hours, minutes and seconds, two digits each; the hours are not wrapped into days
        /// (90061 s gives "25:01:01").
        /// </summary>
        public static string Format(TimeSpan span)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)span.TotalHours, span.Minutes, span.Seconds);
        }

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
