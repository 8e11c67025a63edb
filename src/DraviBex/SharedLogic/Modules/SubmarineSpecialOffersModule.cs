using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineSpecialOffersModule : Module<SpecialOffersModuleState>
    {
        /// <summary>
        /// The offer given once to a player low in a high league near the season's end.
        /// </summary>
        private const string LeagueOfferId = "league_offer";

        public readonly ModuleEvent<OfferDef> OnBuyOffer = new ModuleEvent<OfferDef>();

        public readonly ModuleEvent OnUnlockOffer = new ModuleEvent();

        public readonly ModuleEvent<OfferDef> OnAddedOffer = new ModuleEvent<OfferDef>();

        public bool HasLeagueOffer()
        {
            return State.Offers.Exists(x => x.OfferId == LeagueOfferId);
        }

        public void AddLagueOffer()
        {
            if (!HasLeagueOffer())
            {
                State.Offers.Add(new SpecialOfferState { OfferId = LeagueOfferId });
            }
        }

        public void UpdateOffers()
        {
        }

        public bool HasAnyOffer()
        {
            return false;
        }

        public bool HasOffer(OfferType type)
        {
            return false;
        }

        /// <summary>
        /// The offer to show, or null when there is none.
        /// </summary>
        public SpecialOfferState GetAvailableOffer()
        {
            return null;
        }

        /// <summary>
        /// The running offer of the type, or null when there is none.
        /// </summary>
        public SpecialOfferState GetCurrentOffer(OfferType type)
        {
            return null;
        }

        /// <summary>
        /// The id of the submarine that the offer sells, or null.
        /// </summary>
        public string GetBoatNameOnOffer(string offerId)
        {
            return null;
        }

        /// <summary>
        /// The store product of the offer, or null.
        /// </summary>
        public string GetPriceSkuId(SpecialOfferState offer)
        {
            return null;
        }
    }
}
