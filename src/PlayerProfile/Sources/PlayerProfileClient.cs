using DraviBex.ServerClientUtils;
using Servers;
using Submarines;
using UnityDI;

namespace PlayerProfile.Sources
{
    /// <summary>
    /// Sends the player's public profile to the game server, where other players read it: when
    /// the session starts and after each save.
    /// </summary>
    public class PlayerProfileClient : IProfileStorageCallback
    {
        public void OnProfileSaved()
        {
            SendProfile();
        }

        public void SendProfile()
        {
            var queue = ContainerHolder.Container.Resolve<RequestQueue>();
            var profiles = ContainerHolder.Container.Resolve<SubmarinesPlayerProfileClient>();
            if (queue == null || profiles == null)
            {
                return;
            }
            queue.SendRequest(GameServer.StoreProfileRequest, profiles.CreateOwnProfile(), null);
        }
    }
}
