using System.Collections.Generic;

namespace S
{
    /// <summary>
    /// What the league server answers about a player: the current league and score, and the ended
    /// seasons whose rewards are not claimed yet.
    /// </summary>
    public class LeaguePlayerInfo
    {
        public int LeagueLevel;
        public int Score;
        public List<SeasonEndInfo> UnclaimedRewards = new List<SeasonEndInfo>();
    }
}
