using DraviBex.ChatClient;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicBase;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// Holds the chat client, set up from the config's chat address, port and channel, and steps it
    /// each frame.
    /// </summary>
    public class SubmarinesChatClient : MonoBehaviour
    {
        [Dependency]
        private PlanetCommanderConfig _config;

        [Dependency]
        private PlayerIdentity _playerIdentity;

        [Dependency]
        private ISharedLogic _sharedLogic;

        private readonly ChatClientLidgren _chatClient = new ChatClientLidgren();

        public ChatClientLidgren ChatClient
        {
            get { return _chatClient; }
        }

        /// <summary>
        /// Set by the first Connect.
        /// </summary>
        public bool FirstTimeInited { get; private set; }

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        private void Start()
        {
            _chatClient.Init(_config.ChatServerAddress, _config.ChatServerPort, _config.ChatChannel);
            Connect();
        }

        private void Update()
        {
            _chatClient.Update();
        }

        private void OnDestroy()
        {
            _chatClient.Disconnect();
        }

        /// <summary>
        /// Connects as the player: its name, or its id while it has none.
        /// </summary>
        public void Connect()
        {
            FirstTimeInited = true;
            var name = _playerIdentity.PlayerName;
            _chatClient.Connect(string.IsNullOrEmpty(name) ? _sharedLogic.PlayerId.ToString() : name);
        }
    }
}
