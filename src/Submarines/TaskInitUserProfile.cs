using System.IO;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicBase;
using DraviBex.TaskQueueLib;
using PlayerProfile.Sources;
using S;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// Loads the player's profile from the data folder, or creates one with a new player id,
    /// registers the shared logic over it and starts the player's session with the game server,
    /// which then gets the public profile. A cloud profile chosen on the last run takes the
    /// device's place first.
    /// </summary>
    public class TaskInitUserProfile : Task
    {
        public const string ProfileFileName = "profile.data";
        public const string CloudProfileFileName = "cloud_profile.data";

        public override void Run()
        {
            var cloudProfile = Path.Combine(Application.persistentDataPath, CloudProfileFileName);
            if (File.Exists(cloudProfile))
            {
                File.Move(cloudProfile, Path.Combine(Application.persistentDataPath, ProfileFileName), true);
            }
            var sharedLogic = LocalSharedLogic.LoadOrCreate(Path.Combine(Application.persistentDataPath, ProfileFileName));
            ContainerHolder.Container.RegisterInstance<ISharedLogic>(sharedLogic);
            var requestQueue = ContainerHolder.Container.Resolve<RequestQueue>();
            requestQueue.PlayerId = sharedLogic.PlayerId;
            requestQueue.Init(new InitRequest(), () => ContainerHolder.Container.Resolve<PlayerProfileClient>().SendProfile());
            OnComplete(this);
        }
    }
}
