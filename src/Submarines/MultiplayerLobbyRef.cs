using S;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// The lobby that gathers players for a match.
    /// </summary>
    public class MultiplayerLobbyRef : MonoBehaviour
    {
        public static MultiplayerLobbyRef Lobby;

        public void StartWaitingForPlayers(RoundType roundType, string levelName)
        {
        }
    }
}
