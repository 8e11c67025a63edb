using System.Collections.Generic;
using PlanetCommanderPlugin.DataTypes;
using UnityEngine.SceneManagement;

namespace Submarines
{
    public static class MultiplayerUtilities
    {
        /// <summary>
        /// No bot pool is defined, so the list is empty.
        /// </summary>
        public static List<BotClientData> GetRandomBots(int count, int minTier, int maxTier)
        {
            return new List<BotClientData>();
        }

        public static void BackToHangar()
        {
            SceneManager.LoadScene("hangar");
        }
    }
}
