using System;
using System.Collections.Generic;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// Special offers: an offer of an unlocked type starts once, runs its hours and is sold by
    /// its premium shop item. A state with no offer id stands for no offer.
    /// </summary>
    public class SubmarineSpecialOffersModule : Module<SpecialOffersModuleState>
    {
        /// <summary>
        /// The offer given once to a player low in a high league near the season's end.
        /// </summary>
        private const string LeagueOfferId = "league_offer";

        public readonly ModuleEvent<OfferDef> OnBuyOffer = new ModuleEvent<OfferDef>();

        public readonly ModuleEvent OnUnlockOffer = new ModuleEvent();

        public readonly ModuleEvent<OfferDef> OnAddedOffer = new ModuleEvent<OfferDef>();

        private static Definitions Definitions
        {
            get { return ContainerHolder.Container.Resolve<Definitions>(); }
        }

        private static DateTime Now
        {
            get { return ContainerHolder.Container.Resolve<SharedTime>().Now; }
        }

        public bool HasLeagueOffer()
        {
            return State.Offers.Exists(x => x.OfferId == LeagueOfferId);
        }

        public void AddLagueOffer()
        {
            if (!HasLeagueOffer())
            {
                State.Offers.Add(new SpecialOfferState { OfferId = LeagueOfferId, StartTime = Now });
            }
        }

        /// <summary>
        /// Lets the offers of the type start; a name that is no offer type changes nothing.
        /// </summary>
        public void UnlockOfferType(string type)
        {
            OfferType offerType;
            if (!Enum.TryParse(type, out offerType) || State.UnlockedTypes.Contains(offerType))
            {
                return;
            }
            State.UnlockedTypes.Add(offerType);
            OnUnlockOffer.Invoke();
        }

        public bool IsOfferTypeUnlocked(OfferType type)
        {
            return State.UnlockedTypes.Contains(type);
        }

        /// <summary>
        /// Starts now each offer of an unlocked type that the player never had, but the league
        /// offer, which AddLagueOffer alone gives.
        /// </summary>
        public void UpdateOffers()
        {
            foreach (var def in Definitions.OfferDefs)
            {
                if (!State.UnlockedTypes.Contains(def.OfferType) || State.Offers.Exists(x => x.OfferId == def.Id) || def.Id == LeagueOfferId)
                {
                    continue;
                }
                State.Offers.Add(new SpecialOfferState { OfferId = def.Id, StartTime = Now });
                OnAddedOffer.Invoke(def);
            }
        }

        /// <summary>
        /// The offers started, not bought and with time left, in the order they started.
        /// </summary>
        public List<SpecialOfferState> GetAvailableOffers()
        {
            var now = Now;
            return State.Offers.FindAll(x => GetDef(x.OfferId) != null && !State.BoughtOfferIds.Contains(x.OfferId) && RemainTime(x, now).Ticks > 0);
        }

        public bool HasAnyOffer()
        {
            return GetAvailableOffers().Count > 0;
        }

        public bool HasOffer(OfferType type)
        {
            return !string.IsNullOrEmpty(GetCurrentOffer(type).OfferId);
        }

        /// <summary>
        /// The offer to show: the first available one, or no offer.
        /// </summary>
        public SpecialOfferState GetAvailableOffer()
        {
            var offers = GetAvailableOffers();
            return offers.Count > 0 ? offers[0] : default(SpecialOfferState);
        }

        /// <summary>
        /// The first available offer of the type, or no offer.
        /// </summary>
        public SpecialOfferState GetCurrentOffer(OfferType type)
        {
            return GetAvailableOffers().Find(x => GetDef(x.OfferId).OfferType == type);
        }

        /// <summary>
        /// The offer's start plus its hours less now; zero for no offer or an offer without a def.
        /// </summary>
        public TimeSpan RemainTime(SpecialOfferState offer, DateTime now)
        {
            var def = GetDef(offer.OfferId);
            return def == null ? TimeSpan.Zero : offer.StartTime.AddHours(def.Hours) - now;
        }

        /// <summary>
        /// Marks bought each available offer that the premium item sells.
        /// </summary>
        public void BuyOffersOfItem(string premiumItemId)
        {
            foreach (var offer in GetAvailableOffers())
            {
                var def = GetDef(offer.OfferId);
                if (def.PremiumItemId == premiumItemId)
                {
                    State.BoughtOfferIds.Add(def.Id);
                    OnBuyOffer.Invoke(def);
                }
            }
        }

        /// <summary>
        /// The store product of the offer's premium item, or null.
        /// </summary>
        public string GetPriceSkuId(SpecialOfferState offer)
        {
            var item = GetPremiumItem(offer.OfferId);
            return item == null ? null : item.SkuId;
        }

        /// <summary>
        /// The id of the submarine that the offer sells, or an empty string. The id is an offer's
        /// or a premium item's.
        /// </summary>
        public string GetBoatNameOnOffer(string offerId)
        {
            var reward = GetRewards(offerId).Find(x => x.ItemType == "submarine");
            return reward == null ? "" : reward.ItemId;
        }

        /// <summary>
        /// Whether the offer or premium item of the id sells a submarine.
        /// </summary>
        public bool IsBoatOffer(string id)
        {
            return !string.IsNullOrEmpty(GetBoatNameOnOffer(id));
        }

        /// <summary>
        /// The summed amount of the offer's rewards of the item type.
        /// </summary>
        public int GetCountItemOnOffer(SpecialOfferState offer, string itemType)
        {
            var count = 0;
            foreach (var reward in GetRewards(offer.OfferId))
            {
                if (reward.ItemType == itemType)
                {
                    count += reward.Amount;
                }
            }
            return count;
        }

        /// <summary>
        /// The tier of the offer's first blueprint reward, or 0.
        /// </summary>
        public int GetBlueprintsTierOnOffer(SpecialOfferState offer)
        {
            var reward = GetRewards(offer.OfferId).Find(x => x.ItemType == "bp");
            return reward == null ? 0 : reward.Tier;
        }

        private static OfferDef GetDef(string offerId)
        {
            OfferDef def;
            return offerId != null && Definitions.OfferDefDict.TryGetValue(offerId, out def) ? def : null;
        }

        private static PremiumShopItemDef GetPremiumItem(string id)
        {
            if (id == null)
            {
                return null;
            }
            var def = GetDef(id);
            var itemId = def == null ? id : def.PremiumItemId;
            PremiumShopItemDef item;
            return itemId != null && Definitions.PremiumShopItemDefDict.TryGetValue(itemId, out item) ? item : null;
        }

        private static List<ChestsRewardDef> GetRewards(string id)
        {
            var item = GetPremiumItem(id);
            return item == null ? new List<ChestsRewardDef>() : ContainerHolder.Container.Resolve<SubmarinePremiumShopModule>().GetRewards(item.Id);
        }
    }
}
