/*
 * Adds an A/B experiment to premium shop purchases and validates receipts. BuyProductID inserts
 * "group_b_" for players in the experiment group, keeping any store prefix in front.
 * AddPurchasedItemById strips that marker so the base class grants the plain SKU. It then sends
 * the receipt to the validator and reports statistics only for valid, non-test receipts.
 */
using System.Linq;
using IapValidator;
using DraviBex.ServerShared;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine.Purchasing;

namespace Submarines
{
	public class SubmarinesPurchaser : DraviBex.PremiumShop.Purchaser
	{
		[Dependency]
		private PlanetCommanderConfig _config;

		[Dependency]
		private Definitions _defs;

		private IapValidatorClient validator;

		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
			// Built after BuildUp because the validator URL comes from the injected config.
			validator = new IapValidatorClient(_config.IapValidatorUrl);
		}

		public override bool BuyProductID(string productId)
		{
			string idPrefix = "com.lorralio.submarines.";
			bool hasPrefix = false;
			if (productId.Contains(idPrefix))
			{
				productId = productId.Replace(idPrefix, "");
				hasPrefix = true;
			}
			// Example: a prefixed id for gold_1 is cut to gold_1, becomes group_b_gold_1, and gets
			// the prefix back in front.
			productId = ((!_abTesting.IsInExperimentGroup()) ? productId : string.Concat("group_b_", productId));
			if (hasPrefix)
			{
				productId = string.Concat(idPrefix, productId);
			}
			return BuyProductID(productId, string.Empty);
		}

		protected override void AddPurchasedItemById(string skuId, PurchaseEventArgs args)
		{
			string experimentPrefix = "group_b_";
			string clearedSkuId = skuId;
			if (clearedSkuId.Contains(experimentPrefix))
			{
				// Replace removes every occurrence of the marker, not just the first.
				clearedSkuId = clearedSkuId.Replace(experimentPrefix, "");
			}
			base.AddPurchasedItemById(clearedSkuId, args);
			validator.ValidateReceipt(args.purchasedProduct, delegate(Product product, IapValidateResult result)
			{
				if (result.IsValid && !result.IsTest)
				{
					// The item is looked up by the cleared id, but statistics report the original
					// skuId; the tab is "UNDEFINED" when no item matches.
					PremiumShopItemDef item = _defs.PremiumShopItemDefs.FirstOrDefault((PremiumShopItemDef x) => x.SkuId == clearedSkuId);
					GameStatistics.OnValidatedInAppPurchase(skuId, (item != null) ? item.TabId : "UNDEFINED", product.metadata.localizedPrice.ToString(), product.metadata.isoCurrencyCode, product.transactionID, product.receipt);
					GameStatistics.OnInAppPurchase(skuId, (item != null) ? item.TabId : "UNDEFINED");
				}
			});
		}
	}
}
