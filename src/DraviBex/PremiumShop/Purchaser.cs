using System;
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

        private IStoreController _controller;

        public event Action<string> OnPurchaseSuccessfull = delegate { };

        protected virtual void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            AddAllProductsFromGameDefinitions(builder);
            UnityPurchasing.Initialize(this, builder);
        }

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

        public string GetPriceString(string skuId, decimal multiplier = 1)
        {
            var product = _controller == null ? null : _controller.products.WithID(skuId);
            return product == null ? "" : (product.metadata.localizedPrice * multiplier).ToString("0.##") + " " + product.metadata.isoCurrencyCode;
        }

        protected virtual void AddPurchasedItemById(string skuId, PurchaseEventArgs args)
        {
            SharedLogicCommand.PremiumShopModule.ClaimItem(skuId, UnityPurchaseReceipt.FromString(args.purchasedProduct.receipt));
        }

        protected virtual string GooglePublicLicenseKey()
        {
            return "";
        }

        protected virtual void AddAllProductsFromGameDefinitions(ConfigurationBuilder builder)
        {
        }

        /// <summary>
        /// The receipt's Payload holds the store's signed purchase: {"json": ..., "signature": ...},
        /// the signature being RSA over the json with the licence key's private half.
        /// </summary>
        private bool IsReceiptSigned(string receipt)
        {
            try
            {
                var payload = JObject.Parse((string)JObject.Parse(receipt)["Payload"]);
                using (var rsa = RSA.Create())
                {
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
            _controller = controller;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError("Store initialization failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            if (IsReceiptSigned(e.purchasedProduct.receipt))
            {
                AddPurchasedItemById(e.purchasedProduct.definition.id, e);
                OnPurchaseSuccessfull(e.purchasedProduct.definition.id);
            }
            else
            {
                Debug.LogError("Receipt check failed: " + e.purchasedProduct.definition.id);
            }
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.LogError("Purchase failed: " + product.definition.id + ", " + failureReason);
        }
    }
}
