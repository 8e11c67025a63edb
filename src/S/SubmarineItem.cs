using System;
using System.Collections.Generic;

namespace S
{
    public class SubmarineItem : Item
    {
        public string ItemId;
        public int Level;
        public int FatigueLevel;
        /// <summary>
        /// Every copy of a module the submarine carries.
        /// </summary>
        public List<ConsumableModuleItem> Modules = new List<ConsumableModuleItem>();
        /// <summary>
        /// The module id fitted in each slot of the bar (emblems, consumables, torpedoes), empty
        /// for a free slot.
        /// </summary>
        public string[] ModuleSlots;
        /// <summary>
        /// The ids of the perks chosen, in the order they were chosen.
        /// </summary>
        public List<string> Perks = new List<string>();
        /// <summary>
        /// When the daily bonus was last claimed.
        /// </summary>
        public DateTime DailyBonusTime;
    }
}
