using System;
using System.Collections.Generic;
using System.Linq;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// The player's name and avatar.
    /// </summary>
    public class PlayerIdentity : Module<PlayerIdentityState>
    {
        /// <summary>
        /// Raised with the new name after a rename.
        /// </summary>
        public readonly ModuleEvent<string> OnPlayerNameChanged = new ModuleEvent<string>();

        public string Secret => State.Secret;

        /// <summary>
        /// Empty until the player picks a name.
        /// </summary>
        public string PlayerName => State.PlayerName ?? "";

        private static Definitions Definitions => ContainerHolder.Container.Resolve<Definitions>();

        /// <summary>
        /// The equipped avatar, else the first unlocked one; null with none unlocked.
        /// </summary>
        public PlayerAvatarDef Avatar
        {
            get
            {
                PlayerAvatarDef avatar;
                if (State.Avatar != null && Definitions.PlayerAvatarDefDict.TryGetValue(State.Avatar, out avatar))
                {
                    return avatar;
                }
                return GetUnlockedAvatars().FirstOrDefault();
            }
        }

        /// <summary>
        /// The unlocked avatars in the order of their defs.
        /// </summary>
        public IEnumerable<PlayerAvatarDef> GetUnlockedAvatars()
        {
            return Definitions.PlayerAvatarDefs.Where(x => State.UnlockedAvatars.Contains(x.Id));
        }

        /// <summary>
        /// The price of the next rename: free the first time.
        /// </summary>
        public PriceDef GetChangeNamePriceDef()
        {
            var definitions = Definitions;
            return definitions.PriceDefDict[State.NameChanges == 0 ? definitions.FirstChangeNamePriceId : definitions.ChangeNamePriceId];
        }

        public void SetFirstLoginTime()
        {
            State.FirstLoginTime = ContainerHolder.Container.Resolve<SharedTime>().Now;
        }

        public void SetTimeZone(int timezone)
        {
            State.TimeZone = timezone;
        }

        public void GenerateSecret()
        {
            State.Secret = Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Renames the player for the price of the rename. Throws for an empty name or when the
        /// player is short of the price.
        /// </summary>
        public void SetPlayerName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("The player name is empty");
            }
            var price = GetChangeNamePriceDef();
            if (!ContainerHolder.Container.Resolve<MoneyModule>().Spend(price))
            {
                throw new InvalidOperationException("Not enough " + price.CurrencyType + " to rename the player: " + price.CurrencyAmount + " needed");
            }
            State.PlayerName = name;
            State.NameChanges++;
            OnPlayerNameChanged.Invoke(name);
        }

        /// <summary>
        /// The name of the signed-in social account; null until a sign-in.
        /// </summary>
        public string SocialNetworkName => State.SocialNetworkName;

        /// <summary>
        /// Keeps the name of the social account that signed in.
        /// </summary>
        public void SetSocialNetworkNameSL(string name)
        {
            State.SocialNetworkName = name;
        }

        /// <summary>
        /// Takes the social account's name as the player's name, free of charge.
        /// </summary>
        public void ResetUserSocialName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("The social name is empty");
            }
            State.PlayerName = name;
            OnPlayerNameChanged.Invoke(name);
        }

        /// <summary>
        /// Equips an unlocked avatar; throws for one that is not unlocked.
        /// </summary>
        public void EquipAvatar(string avatarId)
        {
            if (avatarId == null || !State.UnlockedAvatars.Contains(avatarId))
            {
                throw new ArgumentException("The avatar " + avatarId + " is not unlocked");
            }
            State.Avatar = avatarId;
        }

        protected internal override void InitNewState()
        {
            State.UnlockedAvatars = Definitions.PlayerAvatarDefs.Where(x => x.UnlockedAtStart).Select(x => x.Id).ToList();
        }
    }
}
