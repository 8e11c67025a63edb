namespace DraviBex.SharedLogic.Modules
{
    public class SpecialOfferDef
    {
        public OfferType OfferType;
        public string Icon;
        public string Name;
        /// <summary>
        /// The percent the offer takes off; the old price is shown raised by it.
        /// </summary>
        public int Discount;
        /// <summary>
        /// How long the offer runs from its start.
        /// </summary>
        public int Hours;
    }
}
