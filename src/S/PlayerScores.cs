using System;

namespace S
{
    /// <summary>
    /// One player's line of a match result.
    /// </summary>
    public class PlayerScores
    {
        /// <summary>
        /// The player's ship (its PhotonView owner id).
        /// </summary>
        public int id;
        /// <summary>
        /// The shared-logic id of a human player; empty for bots.
        /// </summary>
        public Guid playerId;
        public string name;
        public int rank;
        public int team;
        public bool isLocalPlayer;
        public bool leftGame;
        public string submarineId;
        public int submarineLevel;
        public int kills;
        public int assists;
        public int deaths;
        public int cpCapturedCount;
    }
}
