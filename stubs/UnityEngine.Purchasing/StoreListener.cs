// Stands in for Unity IAP's store listener, controller and result codes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    /// <summary>
    /// This stub lacks ConfirmPendingPurchase, which Unity IAP's controller declares for finishing
    /// a Pending purchase.
    /// </summary>
    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);

        void InitiatePurchase(string productId);
    }

    /// <summary>
    /// Empty in this stub; Unity IAP's declares GetExtension&lt;T&gt; for store-specific
    /// extensions.
    /// </summary>
    public interface IExtensionProvider
    {
    }

    public class ProductCollection
    {
        internal ProductCollection(IEnumerable<Product> products)
        {
            all = products.ToArray();
        }

        public Product[] all { get; }

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }
}
