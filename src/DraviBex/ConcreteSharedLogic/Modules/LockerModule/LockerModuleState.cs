using System.Collections.Generic;

namespace DraviBex.ConcreteSharedLogic.Modules.LockerModule
{
    public class LockerModuleState
    {
        /// <summary>
        /// The ids of the submarines the player has already been shown.
        /// </summary>
        public List<string> ShownSubmarines = new List<string>();
    }
}
