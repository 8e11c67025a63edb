namespace DraviBex.SharedLogic
{
    public class PremiumShopItemDef
    {
        public string Id;
        public string SkuId;
        public string Icon;
        public string TabId;
        public string Name;
        public string Description;
    }
}
