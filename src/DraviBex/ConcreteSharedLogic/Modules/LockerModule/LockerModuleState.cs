using System.Collections.Generic;

namespace DraviBex.ConcreteSharedLogic.Modules.LockerModule
{
    public class LockerModuleState
    {
        /// <summary>
        /// The ids of the submarines the player has already been shown.
        /// </summary>
        public List<string> ShownSubmarines = new List<string>();
        /// <summary>
        /// The locker tags unlocked by premium.
        /// </summary>
        public List<string> PremiumUnlocked = new List<string>();
    }
}
