using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineSpecialOffersModule : Module<SpecialOffersModuleState>
    {
        /// <summary>
        /// The offer given once to a player low in a high league near the season's end.
        /// </summary>
        private const string LeagueOfferId = "league_offer";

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
    }
}
