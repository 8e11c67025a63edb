// Stands in for the app store behind Unity IAP: unpaid, so a purchase fails unless Paid is set.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            FakeStore store = new FakeStore(listener, new ProductCollection(builder.Products.Select(d => new Product(d))));
            listener.OnInitialized(store, store);
        }
    }

    public class FakeStore : IStoreController, IExtensionProvider
    {
        /// <summary>
        /// Off by default: purchases fail with PaymentDeclined. A test sets it to let them through.
        /// </summary>
        public static bool Paid;

        /// <summary>
        /// The currency code the products' metadata carries; none by default.
        /// </summary>
        public static string CurrencyCode = "";

        private static readonly Dictionary<string, decimal> _prices = new Dictionary<string, decimal>();
        private static int _transactions;
        private readonly IStoreListener _listener;

        internal FakeStore(IStoreListener listener, ProductCollection products)
        {
            _listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        /// <summary>
        /// The product's price in the store's catalogue; a product without one has blank metadata.
        /// </summary>
        public static void SetPrice(string productId, decimal price)
        {
            _prices[productId] = price;
        }

        internal static bool TryGetPrice(string productId, out decimal price)
        {
            return _prices.TryGetValue(productId ?? "", out price);
        }

        public void InitiatePurchase(string productId)
        {
            InitiatePurchase(products.WithID(productId) ?? new Product(new ProductDefinition(productId, ProductType.Consumable)));
        }

        public void InitiatePurchase(Product product)
        {
            if (products.WithID(product.definition.id) == null)
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (!Paid)
            {
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.transactionID = "fake-" + ++_transactions;
            // The purchase data as the store hands it over, unsigned: the stand-in has no store key to sign with.
            string purchase = JsonConvert.SerializeObject(new { orderId = product.transactionID, productId = product.definition.id, purchaseState = 0 });
            string payload = JsonConvert.SerializeObject(new { json = purchase, signature = "" });
            product.receipt = JsonConvert.SerializeObject(new { Store = "fake", TransactionID = product.transactionID, Payload = payload });
            _listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }
}
