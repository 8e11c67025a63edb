using System;

namespace S
{
    public class RouletteEventsState
    {
        /// <summary>
        /// When the last free box was opened for an ad.
        /// </summary>
        public DateTime AdsTimeStamp;
        public DateTime SeasonStartTime;
    }
}
