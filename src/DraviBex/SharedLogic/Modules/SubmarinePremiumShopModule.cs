using System;
using System.Collections.Generic;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class SubmarinePremiumShopModule : PremiumShopModule
    {
        private static Definitions Definitions
        {
            get { return ContainerHolder.Container.Resolve<Definitions>(); }
        }

        /// <summary>
        /// Whether the item is sold for in-game money rather than in the store.
        /// </summary>
        public bool IsItemIngamePrice(PremiumShopItemDef def)
        {
            return !string.IsNullOrEmpty(def.PriceId);
        }

        /// <summary>
        /// The item's in-game price, or null when it has none.
        /// </summary>
        public PriceDef GetItemIngamePrice(PremiumShopItemDef def)
        {
            PriceDef price;
            return IsItemIngamePrice(def) && Definitions.PriceDefDict.TryGetValue(def.PriceId, out price) ? price : null;
        }

        /// <summary>
        /// The rewards of the item in the order they are defined; empty for an unknown item.
        /// </summary>
        public List<ChestsRewardDef> GetRewards(string id)
        {
            var definitions = Definitions;
            var rewards = new List<ChestsRewardDef>();
            foreach (var claim in definitions.PremiumShopClaimDefs)
            {
                ChestsRewardDef reward;
                if (claim.ItemId == id && claim.RewardId != null && definitions.ChestsRewardDefDict.TryGetValue(claim.RewardId, out reward))
                {
                    rewards.Add(reward);
                }
            }
            return rewards;
        }

        /// <summary>
        /// Pays the item's in-game price and gives its rewards. Nothing happens for an unknown
        /// item, an item without an in-game price, too little money, or a submarine with no empty
        /// slot to take it.
        /// </summary>
        public void BuyPremiumItemForHard(string premiumItemId)
        {
            PremiumShopItemDef def;
            if (premiumItemId == null || !Definitions.PremiumShopItemDefDict.TryGetValue(premiumItemId, out def))
            {
                return;
            }
            var price = GetItemIngamePrice(def);
            if (price == null)
            {
                return;
            }
            if (!ContainerHolder.Container.Resolve<MoneyModule>().Spend(price))
            {
                return;
            }
            GiveItem(def);
        }

        /// <summary>
        /// Gives each reward of the item, then marks bought the available offers that it sells.
        /// </summary>
        protected override void GiveItem(PremiumShopItemDef def)
        {
            var container = ContainerHolder.Container;
            foreach (var reward in GetRewards(def.Id))
            {
                switch (reward.ItemType)
                {
                    case "soft_currency":
                        container.Resolve<MoneyModule>().Add(MoneyType.Soft, reward.Amount);
                        break;
                    case "hard_currency":
                        container.Resolve<MoneyModule>().Add(MoneyType.Hard, reward.Amount);
                        break;
                    case "key_currency":
                        container.Resolve<MoneyModule>().Add(MoneyType.Keys, reward.Amount);
                        break;
                    case "premium":
                        container.Resolve<PremiumModule>().AddPremiumDays(reward.Amount);
                        break;
                    case "submarine":
                        container.Resolve<SubmarinesModule>().AddSubmarine(reward.ItemId);
                        break;
                    case "bp":
                        SubmarineBlueprintType blueprintType;
                        if (Enum.TryParse(reward.ItemId, out blueprintType))
                        {
                            container.Resolve<BlueprintModule>().AddSubmarineBlueprints(blueprintType, reward.Tier, reward.Amount, "premium_shop", def.Id);
                        }
                        break;
                }
            }
            container.Resolve<SubmarineSpecialOffersModule>().BuyOffersOfItem(def.Id);
        }
    }
}
