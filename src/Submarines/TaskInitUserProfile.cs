using System.IO;
using DraviBex.SharedLogicBase;
using DraviBex.TaskQueueLib;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// Loads the player's profile from the data folder, or creates one with a new player id, and
    /// registers the shared logic over it.
    /// </summary>
    public class TaskInitUserProfile : Task
    {
        public const string ProfileFileName = "profile.data";

        public override void Run()
        {
            var sharedLogic = LocalSharedLogic.LoadOrCreate(Path.Combine(Application.persistentDataPath, ProfileFileName));
            ContainerHolder.Container.RegisterInstance<ISharedLogic>(sharedLogic);
            OnComplete(this);
        }
    }
}
