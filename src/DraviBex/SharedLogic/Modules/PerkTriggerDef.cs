using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// The perks offered, one to choose, when a submarine reaches SubmarineLevel.
    /// </summary>
    public class PerkTriggerDef
    {
        public int SubmarineLevel;
        public List<string> Perks = new List<string>();
    }
}
