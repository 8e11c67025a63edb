using System;
using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    public class PlayerIdentityState
    {
        public string Secret;
        public string PlayerName;
        public DateTime FirstLoginTime;
        /// <summary>
        /// The player's time zone, as the client gives it.
        /// </summary>
        public int TimeZone;
        /// <summary>
        /// The id of the equipped avatar; null until one is equipped.
        /// </summary>
        public string Avatar;
        public List<string> UnlockedAvatars = new List<string>();
        /// <summary>
        /// The renames done; the first one is free.
        /// </summary>
        public int NameChanges;
        /// <summary>
        /// The name of the social account that last signed in.
        /// </summary>
        public string SocialNetworkName;
    }
}
