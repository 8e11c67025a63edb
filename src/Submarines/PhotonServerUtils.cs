using MessagePack;
using PlanetCommanderPlugin.DataTypes;

namespace Submarines
{
    public static class PhotonServerUtils
    {
        public const byte ClientMessageEventCode = 1;

        /// <summary>
        /// Sends the message to the battle server as the formatter table's bytes.
        /// </summary>
        public static void SendMessageToServer(PhotonClientMessage message)
        {
            PhotonNetwork.RaiseEvent(ClientMessageEventCode, MessagePackSerializer.Serialize(message), true);
        }
    }
}
