/*
 * Cuts string allocations in UI text with two tools: a table of cached strings for small integers,
 * and one shared StringBuilder that the time formatters write into and return.
 */
using System;
using System.Text;
using DraviBex.Localization;

namespace Submarines
{
    public static class StringCache
    {
        public static StringBuilder builder = new StringBuilder(1024);

        private static readonly string[] IntToString;

        static StringCache()
        {
            // The static constructor builds the strings for 0 through 999 once.
            IntToString = new string[1000];
            for (int i = 0; i < IntToString.Length; i++)
            {
                IntToString[i] = i.ToString();
            }
        }

        public static string ToStringFast(this int number)
        {
            // Negative numbers and numbers of 1000 or more fall back to a new ToString allocation.
            if (number >= 0 && number < IntToString.Length)
            {
                return IntToString[number];
            }

            return number.ToString();
        }

        public static StringBuilder FormatTime(TimeSpan remainTime, LocalizationData loc)
        {
            // Clears the shared builder. The caller gets that same object back, so the next
            // FormatTime call overwrites its contents.
            builder.Length = 0;
            return ConcatTime(remainTime, loc);
        }

        /// <summary>
        /// Appends to whatever the builder already holds. For 1 hour 30 minutes, TotalHours is 1.5,
        /// so the hours branch runs. For 45 seconds, the last branch gives "0:45".
        /// </summary>
        public static StringBuilder ConcatTime(TimeSpan remainTime, LocalizationData loc)
        {

            if (remainTime.TotalDays >= 1)
            {
                return builder.ConcatFormat(loc.Get("offers_time_long"), remainTime.Days, remainTime.Hours);
            }

            if (remainTime.TotalHours >= 1)
            {
                return builder.ConcatFormat("{0:2}:{1:D2}:{2:D2}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
            }

            return builder.ConcatFormat("{0}:{1:D2}", remainTime.Minutes, remainTime.Seconds);

        }
    }
}
