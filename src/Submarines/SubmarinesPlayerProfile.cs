using System;
using System.Collections.Generic;
using ServerShared.PlayerProfile;

namespace Submarines
{
    /// <summary>
    /// A player's public profile as the profile server keeps it: who the player is, what is worn
    /// and the standing in battles and leagues.
    /// </summary>
    public class SubmarinesPlayerProfile
    {
        public Guid PlayerId;
        public string Nick;
        /// <summary>
        /// The id of the equipped avatar; empty for none.
        /// </summary>
        public string Avatar;
        /// <summary>
        /// The name of the country's flag sprite, shown where there is no avatar.
        /// </summary>
        public string Country;
        public int Level;
        /// <summary>
        /// The experience earned, as the level bar counts it.
        /// </summary>
        public int Exp;
        /// <summary>
        /// The days of premium left; 0 without premium.
        /// </summary>
        public int Premium;
        /// <summary>
        /// The title shown, null for none.
        /// </summary>
        public PlayerTitle Title;
        public List<Achievement> Achievements = new List<Achievement>();
        public int CtpBattlesWon;
        public int TdmBattlesWon;
        /// <summary>
        /// The current league level and the best one reached.
        /// </summary>
        public int League;
        public int MaxLeague;
        public long LeagueScore;
        public long BestLeagueScore;
        /// <summary>
        /// The submarine def id and the faction played most; null when not known yet.
        /// </summary>
        public string MostPlayedBoatClass;
        public string MostPlayedFaction;
    }
}
