/*
 * Subscribes to Photon events when constructed, and turns each event with code 2 and a byte-array
 * payload into a PhotonServerMessage raised through OnServerMessage; other events are dropped.
 */
using System;
using MessagePack;
using PlanetCommanderPlugin.DataTypes;

namespace LordaraCrew.Scripts.Network
{
    /// <summary>
    /// Reads the battle server's events (the formatter table's bytes) into messages.
    /// </summary>
    public class PhotonServerMessageHandler
    {
        public const byte ServerMessageEventCode = 2;

        /// <summary>
        /// The empty delegate lets OnEvent raise it without a null check when nobody listens.
        /// </summary>
        public event Action<PhotonServerMessage> OnServerMessage = delegate { };

        public PhotonServerMessageHandler()
        {
            PhotonNetwork.OnEventCall += OnEvent;
        }

        private void OnEvent(byte eventCode, object content, int senderId)
        {
            var bytes = content as byte[];
            if (eventCode != ServerMessageEventCode || bytes == null)
            {
                return;
            }
            // Uses MessagePack's default resolver, not Serializer.Resolver.
            OnServerMessage(MessagePackSerializer.Deserialize<PhotonServerMessage>(bytes));
        }
    }
}
