using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    public class LeaguesState
    {
        public List<int> ClaimedSeasons = new List<int>();
        /// <summary>
        /// The league points the player's matches earned.
        /// </summary>
        public long Score;
    }
}
