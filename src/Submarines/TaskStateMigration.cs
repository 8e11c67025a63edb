/*
 * Startup task that makes sure the player identity has a secret, generating one when it is null,
 * then completes.
 */
using DraviBex.SharedLogicClient;
using DraviBex.SharedLogic.Modules;
using DraviBex.TaskQueueLib;
using UnityDI;

namespace Submarines
{
    public class TaskStateMigration : Task
    {
        [Dependency]
        private PlayerIdentity _playerIdentity;

        public override void Run()
        {
            ContainerHolder.Container.BuildUp(this);

            if (_playerIdentity.Secret == null)
                SharedLogicCommand.PlayerIdentity.GenerateSecret();

            OnComplete(this);
        }
    }
}
