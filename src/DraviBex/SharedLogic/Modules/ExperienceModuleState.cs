/*
 * Holds the player's experience, the level starting at 1, and the levels whose reward was claimed.
 */
using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    public class ExperienceModuleState
    {
        public int Experience;
        public int Level = 1;
        public List<int> ClaimedLevels = new List<int>();
    }
}
