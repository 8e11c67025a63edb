// Stands in for the app store behind Unity IAP: unpaid, so a purchase fails unless Paid is set.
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

        private static int _transactions;
        private readonly IStoreListener _listener;

        internal FakeStore(IStoreListener listener, ProductCollection products)
        {
            _listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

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
            product.receipt = JsonConvert.SerializeObject(new { Store = "fake", TransactionID = product.transactionID, Payload = "" });
            _listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
    }
}
