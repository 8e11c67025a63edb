using PlanetCommanderPlugin.DataTypes;

namespace Submarines
{
    public static class PhotonServerUtils
    {
        private const byte ClientMessageEventCode = 1;

        public static void SendMessageToServer(PhotonClientMessage message)
        {
            PhotonNetwork.RaiseEvent(ClientMessageEventCode, message, true);
        }
    }
}
