using System.Collections.Generic;
using System.Linq;
using DraviBex.SharedLogic;
using PlanetCommanderPlugin.DataTypes;
using UnityDI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Submarines
{
    public static class MultiplayerUtilities
    {
        /// <summary>
        /// In a room, online or offline.
        /// </summary>
        public static bool RoomIsReady()
        {
            return PhotonNetwork.inRoom;
        }

        /// <summary>
        /// This client's member is in the room, online with the team the server gave it.
        /// </summary>
        public static bool PlayerIsReady()
        {
            var player = PhotonNetwork.player;
            return player != null && (PhotonNetwork.offlineMode || player.CustomProperties["team"] != null);
        }

        /// <summary>
        /// Bots on submarines of the tiers, each picked at random among those defs; none where no
        /// submarine has such a tier.
        /// </summary>
        public static List<BotClientData> GetRandomBots(int count, int minTier, int maxTier)
        {
            var defs = ContainerHolder.Container.Resolve<Definitions>().SubmarineDefs.Where(d => d.Tier >= minTier && d.Tier <= maxTier).ToList();
            var bots = new List<BotClientData>();
            for (var i = 0; i < count && defs.Count > 0; i++)
            {
                bots.Add(new BotClientData { SubmarineId = defs[Random.Range(0, defs.Count)].Id });
            }
            return bots;
        }

        /// <summary>
        /// Leaves the room and loads the hangar at normal speed.
        /// </summary>
        public static void BackToHangar()
        {
            PhotonNetwork.LeaveRoom();
            Time.timeScale = 1f;
            SceneManager.LoadScene("hangar");
        }
    }
}
