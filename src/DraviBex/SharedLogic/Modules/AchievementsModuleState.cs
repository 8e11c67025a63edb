using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    public class AchievementsModuleState
    {
        public List<string> UnlockedAchievements = new List<string>();
        /// <summary>
        /// The id of the medal in each slot, null for an empty one.
        /// </summary>
        public List<string> Slots = new List<string>();
    }
}
