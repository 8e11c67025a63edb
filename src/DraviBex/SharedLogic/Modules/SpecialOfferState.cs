namespace DraviBex.SharedLogic.Modules
{
    public class SpecialOfferState
    {
    }
}
