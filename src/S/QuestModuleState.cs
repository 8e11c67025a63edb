using System;
using System.Collections.Generic;

namespace S
{
    public class QuestModuleState
    {
        public List<QuestState> Quests = new List<QuestState>();
        /// <summary>
        /// When a quest was last rerolled; one reroll a UTC day.
        /// </summary>
        public DateTime LastRerollTime;
        /// <summary>
        /// When a quest reward was last doubled for an ad.
        /// </summary>
        public DateTime AdsRevenueX2TimeStamp;
        /// <summary>
        /// The quest whose reward an ad was watched to double.
        /// </summary>
        public string AdsWatchedQuestId;
    }
}
