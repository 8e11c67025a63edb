/*
 * Sells products through Unity IAP as its store listener. Start injects dependencies, registers
 * consumable SKUs from the definitions and starts initialization. OnInitialized stores the
 * controller, which gates buying and prices, and raises OnProductsLoaded. Each purchase arrives in
 * ProcessPurchase, which verifies the receipt's RSA signature with the key from
 * GooglePublicLicenseKey. If the signature verifies, it claims the item through the shared-logic
 * command and raises OnPurchaseSuccessfull.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DraviBex.SharedLogic;
using DraviBex.SharedLogicClient;
using Newtonsoft.Json.Linq;
using S;
using UnityDI;
using UnityEngine;
using UnityEngine.Purchasing;

namespace DraviBex.PremiumShop
{
    /// <summary>
    /// Sells the game's products through the store. A purchase is claimed only when its receipt
    /// carries a signature that the game's licence key verifies.
    /// </summary>
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        [Dependency]
        protected AbTesting _abTesting;

        [Dependency]
        private Definitions _shopDefinitions;

        private IStoreController _controller;

        /// <summary>
        /// Both events start with an empty delegate, so they are raised without null checks.
        /// </summary>
        public event Action<string> OnPurchaseSuccessfull = delegate { };

        public event Action OnProductsLoaded = delegate { };

        protected virtual void Start()
        {
            // Must run before AddAllProductsFromGameDefinitions, which reads the injected
            // _shopDefinitions.
            ContainerHolder.Container.BuildUp(this);
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            AddAllProductsFromGameDefinitions(builder);
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Until OnInitialized runs, _controller is null and every buy attempt returns false.
        /// </summary>
        public virtual bool BuyProductID(string productId)
        {
            return BuyProductID(productId, string.Empty);
        }

        public bool BuyProductID(string productId, string payload)
        {
            if (_controller == null)
            {
                Debug.LogError("The store is not ready, cannot buy " + productId);
                return false;
            }
            _controller.InitiatePurchase(productId);
            return true;
        }

        public bool IsInitialized()
        {
            return _controller != null;
        }

        /// <summary>
        /// The store price times the multiplier with two decimals, then the currency code; "" for a
        /// product the store has no price for.
        /// </summary>
        public string GetPriceString(string skuId, decimal multiplier = 1)
        {
            // Without a controller or a known product, the result is "" rather than an error.
            var product = _controller == null ? null : _controller.products.WithID(skuId);
            if (product == null || string.IsNullOrEmpty(product.metadata.localizedPriceString))
            {
                return "";
            }
            // localizedPriceString only tells whether a price exists; the number comes from
            // localizedPrice, formatted with the invariant culture so the separator is always a
            // dot. For example, a price of 4.99 with multiplier 2 and code USD gives "9.98 USD".
            string price = (product.metadata.localizedPrice * multiplier).ToString("0.00", CultureInfo.InvariantCulture);
            string code = product.metadata.isoCurrencyCode;
            return string.IsNullOrEmpty(code) ? price : price + " " + code;
        }

        protected virtual void AddPurchasedItemById(string skuId, PurchaseEventArgs args)
        {
            SharedLogicCommand.PremiumShopModule.ClaimItem(skuId, UnityPurchaseReceipt.FromString(args.purchasedProduct.receipt));
        }

        protected virtual string GooglePublicLicenseKey()
        {
            return "";
        }

        /// <summary>
        /// Registers the SKU of every premium shop item and submarine that has one, as a consumable.
        /// </summary>
        protected virtual void AddAllProductsFromGameDefinitions(ConfigurationBuilder builder)
        {
            if (_shopDefinitions == null)
            {
                Debug.LogWarning("No definitions, the store sells nothing");
                return;
            }
            // Shop item SKUs come first, then submarine SKUs; null or empty ones are skipped.
            foreach (string skuId in _shopDefinitions.PremiumShopItemDefs.Select(d => d.SkuId).Concat(_shopDefinitions.SubmarineDefs.Select(d => d.SkuId)))
            {
                if (!string.IsNullOrEmpty(skuId))
                {
                    builder.AddProduct(skuId, ProductType.Consumable);
                }
            }
        }

        /// <summary>
        /// The receipt's Payload holds the store's signed purchase: {"json": ..., "signature": ...},
        /// the signature being RSA over the json with the licence key's private half.
        /// </summary>
        private bool IsReceiptSigned(string receipt)
        {
            // A missing Payload, json or signature field, bad JSON or Base64, or a key that cannot
            // be imported all throw, and each such case ends as false.
            try
            {
                var payload = JObject.Parse((string)JObject.Parse(receipt)["Payload"]);
                using (var rsa = RSA.Create())
                {
                    // The key text is Base64 of a SubjectPublicKeyInfo; the out parameter gives
                    // the bytes read, which are not needed.
                    rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(GooglePublicLicenseKey()), out _);
                    return rsa.VerifyData(Encoding.UTF8.GetBytes((string)payload["json"]), Convert.FromBase64String((string)payload["signature"]),
                        HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            // From here on, buying and prices work.
            _controller = controller;
            OnProductsLoaded();
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError("Store initialization failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            // An unverified receipt is logged and nothing is claimed or raised.
            if (IsReceiptSigned(e.purchasedProduct.receipt))
            {
                AddPurchasedItemById(e.purchasedProduct.definition.id, e);
                OnPurchaseSuccessfull(e.purchasedProduct.definition.id);
            }
            else
            {
                Debug.LogError("Receipt check failed: " + e.purchasedProduct.definition.id);
            }
            // The store is told the purchase is finished whether or not the receipt checked out.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.LogError("Purchase failed: " + product.definition.id + ", " + failureReason);
        }
    }
}
