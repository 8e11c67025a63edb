using System.Collections.Generic;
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
        /// slot to take it and no slot left to add.
        /// </summary>
        public void BuyPremiumItemForHard(string premiumItemId)
        {
            PremiumShopItemDef def;
            if (premiumItemId == null || !Definitions.PremiumShopItemDefDict.TryGetValue(premiumItemId, out def))
            {
                return;
            }
            var price = GetItemIngamePrice(def);
            var submarines = ContainerHolder.Container.Resolve<SubmarinesModule>();
            if (price == null || (GetRewards(def.Id).Exists(r => r.ItemType == "submarine") && submarines.GetEmptySlot() == -1 && !submarines.SlotAvailableToBuy()))
            {
                return;
            }
            if (!ContainerHolder.Container.Resolve<MoneyModule>().Spend(price))
            {
                return;
            }
            GiveItem(def);
            OnPurchase.Invoke();
        }

        /// <summary>
        /// Gives each reward of the item, then marks bought the available offers that it sells.
        /// </summary>
        protected override void GiveItem(PremiumShopItemDef def)
        {
            var container = ContainerHolder.Container;
            var rewards = container.Resolve<RewardsModule>();
            foreach (var reward in GetRewards(def.Id))
            {
                rewards.GiveReward(reward, "premium_shop", def.Id);
            }
            container.Resolve<SubmarineSpecialOffersModule>().BuyOffersOfItem(def.Id);
        }
    }
}
