using DraviBex.ChatClient;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    public class SubmarinesChatClient : MonoBehaviour
    {
        [Dependency]
        private PlanetCommanderConfig _config;

        private readonly ChatClientLidgren _chatClient = new ChatClientLidgren();

        public ChatClientLidgren ChatClient
        {
            get { return _chatClient; }
        }

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        private void Start()
        {
            _chatClient.Connect(_config.ChatServerAddress);
        }
    }
}
