/*
 * Carries one premium item id string and holds no logic of its own.
 */
namespace S
{
    public class SubmarinePremiumShopModule_BuyPremiumItemForHard
    {
        public string premiumItemId;
    }
}
