namespace DraviBex.SharedLogic.Modules
{
    public class SubmarinePremiumShopModule
    {
    }
}
