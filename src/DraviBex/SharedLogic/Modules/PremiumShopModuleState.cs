namespace DraviBex.SharedLogic.Modules
{
    public class PremiumShopModuleState
    {
    }
}
