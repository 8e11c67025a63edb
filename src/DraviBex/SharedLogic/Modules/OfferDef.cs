namespace DraviBex.SharedLogic.Modules
{
    public class OfferDef
    {
    }
}
