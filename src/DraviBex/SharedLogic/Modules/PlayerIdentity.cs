using System;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
    public class PlayerIdentity : Module<PlayerIdentityState>
    {
        public string Secret => State.Secret;

        public string PlayerName => State.PlayerName;

        public void GenerateSecret()
        {
            State.Secret = Guid.NewGuid().ToString("N");
        }
    }
}
