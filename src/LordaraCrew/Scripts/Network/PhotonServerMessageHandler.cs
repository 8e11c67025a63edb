using System;
using PlanetCommanderPlugin.DataTypes;

namespace LordaraCrew.Scripts.Network
{
    public class PhotonServerMessageHandler
    {
        public event Action<PhotonServerMessage> OnServerMessage = delegate { };
    }
}
