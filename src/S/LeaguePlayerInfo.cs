using System;
using System.Collections.Generic;

namespace S
{
    /// <summary>
    /// What the league server answers about a player: who it is, the current league and score,
    /// and the ended seasons whose rewards are not claimed yet. Rank lists hold the same type.
    /// </summary>
    public class LeaguePlayerInfo
    {
        public Guid PlayerId;
        public string Name;
        public int LeagueLevel;
        public long Score;
        public List<SeasonEndInfo> UnclaimedRewards = new List<SeasonEndInfo>();
    }
}
