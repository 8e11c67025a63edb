/*
 * A state class that declares no fields, so it holds no data.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class PremiumShopState
    {
    }
}
