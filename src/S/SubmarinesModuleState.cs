using System;
using System.Collections.Generic;

namespace S
{
    public class SubmarinesModuleState
    {
        public List<SubmarineItem> Submarines = new List<SubmarineItem>();
        /// <summary>
        /// The serial id of the submarine in each slot.
        /// </summary>
        public List<int> Slots = new List<int>();
        public int SelectedSlot;
        /// <summary>
        /// The last serial id given to a submarine; the next one is one more.
        /// </summary>
        public int LastSerialId;
        /// <summary>
        /// When the wear was last taken off for an ad.
        /// </summary>
        public DateTime AdsTimeStamp;
    }
}
