using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    public class SpecialOffersModuleState
    {
        /// <summary>
        /// Every offer the player was given, bought or not.
        /// </summary>
        public List<SpecialOfferState> Offers = new List<SpecialOfferState>();
        public List<string> BoughtOfferIds = new List<string>();
        public List<OfferType> UnlockedTypes = new List<OfferType>();
    }
}
