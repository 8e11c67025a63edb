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
    /// which then gets the public profile.
    /// </summary>
    public class TaskInitUserProfile : Task
    {
        public const string ProfileFileName = "profile.data";

        public override void Run()
        {
            var sharedLogic = LocalSharedLogic.LoadOrCreate(Path.Combine(Application.persistentDataPath, ProfileFileName));
            ContainerHolder.Container.RegisterInstance<ISharedLogic>(sharedLogic);
            var requestQueue = ContainerHolder.Container.Resolve<RequestQueue>();
            requestQueue.PlayerId = sharedLogic.PlayerId;
            requestQueue.Init(new InitRequest(), () => ContainerHolder.Container.Resolve<PlayerProfileClient>().SendProfile());
            OnComplete(this);
        }
    }
}
