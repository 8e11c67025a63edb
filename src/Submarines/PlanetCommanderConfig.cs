/*
 * Holds client settings as a ScriptableObject asset created from the editor's asset menu: replay
 * storage, leaderboard visibility, matchmaking time, Photon server connection, the agreement popup
 * and the chat server.
 */
using DraviBex.ClientConfig;
using UnityEngine;

namespace Submarines
{
    [CreateAssetMenu(fileName = "PlanetCommanderConfig", menuName = "Planet Commander Config", order = 1)]
    public class PlanetCommanderConfig : Config
    {
        public int OfflineReplaysToStore;
        public bool PhotonUseSettingsAsset;
        public bool HideLeaderboard;
        public bool HideFacebookLeaderboard;

        public float MatchmakingTime = 27f;

        public bool PlanetCommanderUsePhotonPlugin = true;
        public string PhotonServerAddress = "game-server.example";
        public int PhotonServerPort = 5055;

        /// <summary>
        /// Read by TaskShowAgreementPopup; false skips the popup.
        /// </summary>
        public bool ShowAgreement = true;

        [Header("Chat")]
        public string ChatServerAddress = "192.168.88.58";
        public int ChatServerPort = 8001;
        public string ChatChannel = "main";
        public int ChatMessageCount = 20;
    }
}
