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
    }
}
