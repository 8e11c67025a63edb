using System;
using DraviBex.SharedLogic.Modules;
using ExitGames.Client.Photon;
using UnityDI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace Submarines
{
    /// <summary>
    /// A panel that picks a play mode and starts it.
    /// </summary>
    public class MainMenuUiPlayGamePanelBehaviour : MonoBehaviour
    {
        public const int MaxPlayers = 10;

        [SerializeField]
        protected PlaymodeItem SelectedPlaymode;

        protected UnityAction OnPlayButtonClicked;

        public bool Initialized { get; protected set; }

        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        /// <summary>
        /// Joins a room of the selected mode's level, under the player's name, and loads that
        /// level's scene.
        /// </summary>
        public void PlaySelectedGame()
        {
            var level = SelectedPlaymode.Level;
            var identity = ContainerHolder.Container.Resolve<PlayerIdentity>();
            PhotonNetwork.playerName = identity != null ? identity.PlayerName : "";
            var options = new RoomOptions
            {
                MaxPlayers = MaxPlayers,
                CustomRoomProperties = new Hashtable { { "level", level } }
            };
            if (!PhotonNetwork.JoinOrCreateRoom(level + "_" + Guid.NewGuid().ToString("N"), options, TypedLobby.Default))
            {
                Debug.LogError("Cannot join a room for " + level);
                return;
            }
            ConnectAndJoinRandom.RoomId = PhotonNetwork.room.Name;
            SceneManager.LoadScene(level);
        }
    }
}
