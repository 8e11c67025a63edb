using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    public class LeaguesState
    {
        public List<int> ClaimedSeasons = new List<int>();
    }
}
