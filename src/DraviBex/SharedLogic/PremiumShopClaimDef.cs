namespace DraviBex.SharedLogic
{
    public class PremiumShopClaimDef
    {
    }
}
