using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    public class SpecialOffersModuleState
    {
        public List<SpecialOfferState> Offers = new List<SpecialOfferState>();
    }
}
