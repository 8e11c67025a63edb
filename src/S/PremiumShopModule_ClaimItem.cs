/*
 * Pairs a SKU id with a UnityPurchaseReceipt, which FromString builds from the store's JSON.
 */
namespace S
{
    public class PremiumShopModule_ClaimItem
    {
        public string skuId;
        public UnityPurchaseReceipt receipt;
    }
}
