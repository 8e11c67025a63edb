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
    /// Read from the store stand-in's prices (FakeStore.SetPrice); blank for a product without one.
    /// </summary>
    public class ProductMetadata
    {
        private readonly string _id;

        internal ProductMetadata(string id)
        {
            _id = id;
        }

        public decimal localizedPrice
        {
            get { return FakeStore.TryGetPrice(_id, out decimal price) ? price : 0m; }
        }

        public string isoCurrencyCode
        {
            get { return FakeStore.TryGetPrice(_id, out _) ? FakeStore.CurrencyCode ?? "" : ""; }
        }

        public string localizedPriceString
        {
            get
            {
                if (!FakeStore.TryGetPrice(_id, out decimal price))
                {
                    return "";
                }
                // Here 4.5 with USD reads "4.50 USD"; Unity IAP shows the store's own localized
                // price text.
                string text = price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                return string.IsNullOrEmpty(FakeStore.CurrencyCode) ? text : text + " " + FakeStore.CurrencyCode;
            }
        }
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(definition.id);
        }

        public ProductDefinition definition { get; }

        public ProductMetadata metadata { get; }

        /// <summary>
        /// Always true here; in Unity IAP a product the store did not return is not available.
        /// </summary>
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
