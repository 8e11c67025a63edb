namespace DraviBex.SharedLogic
{
    public class PremiumShopItemDef
    {
        public string Id;
        /// <summary>
        /// The store product of an item sold for real money; empty for the items sold for
        /// in-game money.
        /// </summary>
        public string SkuId;
        public string Icon;
        /// <summary>
        /// The tab the item shows in; the shop groups its items by it.
        /// </summary>
        public string TabId;
        public string Name;
        public string Description;
        /// <summary>
        /// The percent shown off the item's price; 0 for none.
        /// </summary>
        public int Discount;
        /// <summary>
        /// The key of the item's in-game price in PriceDefDict; empty for a store item.
        /// </summary>
        public string PriceId;
    }
}
