namespace DraviBex.SharedLogic.Modules
{
    public class SpecialOfferState
    {
        public string OfferId;
    }
}
