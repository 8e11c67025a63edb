using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    public class BattleResultsModuleState
    {
        /// <summary>
        /// The matches whose reward is paid or closed.
        /// </summary>
        public List<string> ClaimedMatches = new List<string>();
    }
}
