namespace DraviBex.SharedLogic.Modules
{
    public class OfferDef : SpecialOfferDef
    {
        public string Id;
        /// <summary>
        /// The premium shop item that sells the offer.
        /// </summary>
        public string PremiumItemId;
    }
}
