using System.Collections.Generic;

namespace S
{
    /// <summary>
    /// One finished match as the client registers it.
    /// </summary>
    public class BattleResult
    {
        /// <summary>
        /// The room the match was played in; its reward is paid once under it.
        /// </summary>
        public string MatchId;
        public bool Win;
        /// <summary>
        /// The match's <see cref="RoundType"/>.
        /// </summary>
        public int GameMode;
        /// <summary>
        /// The level played, a localization key.
        /// </summary>
        public string MapNameString;
        /// <summary>
        /// The match length, in ticks.
        /// </summary>
        public long EndTimestamp;
        public int Experience;
        public List<PlayerScores> PlayerStats = new List<PlayerScores>();
    }
}
