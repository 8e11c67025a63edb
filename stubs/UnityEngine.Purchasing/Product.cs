// Stands in for Unity IAP's product, its definition and its store metadata.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; }

        public ProductType type { get; }
    }

    /// <summary>
    /// The store stand-in has no catalogue of prices: every field stays blank.
    /// </summary>
    public class ProductMetadata
    {
        public decimal localizedPrice { get; }

        public string isoCurrencyCode { get; } = "";

        public string localizedPriceString { get; } = "";
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; }

        public ProductMetadata metadata { get; } = new ProductMetadata();

        public bool availableToPurchase
        {
            get { return true; }
        }

        public string receipt { get; internal set; }

        public string transactionID { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }
}
