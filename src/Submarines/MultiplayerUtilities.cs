using System.Collections.Generic;
using PlanetCommanderPlugin.DataTypes;
using UnityEngine.SceneManagement;

namespace Submarines
{
    public static class MultiplayerUtilities
    {
        /// <summary>
        /// Bots are drawn from the bot pool, which this build does not ship; the list is empty.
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
