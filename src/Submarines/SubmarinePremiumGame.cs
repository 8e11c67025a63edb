/*
 * Connects the premium shop to in-app purchasing. Every premium shop definition is registered as a
 * consumable product under its SkuId, and shop screens get tab and item display data built from
 * those same definitions. A completed purchase is matched back to its definition by SkuId, and the
 * definition's Id and the parsed receipt are sent through SharedLogicCommand to claim the item.
 * Dependencies are injected in Start, after the base purchaser has started.
 */
using System.Linq;
using DraviBex.PremiumShop;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Defs;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using S;
using UnityDI;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Submarines
{
	public class SubmarinePremiumGame : Purchaser
	{
		[Dependency] protected SpritesDatabase _spritesDatabase;
		[Dependency] protected Definitions _definitions;
		
		protected override  void Start()
		{
			base.Start();
			// Injects _spritesDatabase and _definitions. The methods below read both fields, so
			// they rely on Start having run.
			ContainerHolder.Container.BuildUp(this);
		}
		
		public void OnBuyItem(PremiumShopItemVisualData item)
		{
			Debug.Log("Buy item " + item.Name + " with skuId " + item.Def.SkuId);
			BuyProductID(item.Def.SkuId);
		}
		
		public PremiumShopTabVisualData GetTabVisualData(PremiumShopItemDef def)
		{
			return new PremiumShopTabVisualData
			{
				Icon = _spritesDatabase.GetSprite(def.Icon),
				Name = def.TabId.ToString(),
				TabType = def.TabId
			};
		}
		
		public PremiumShopItemVisualData GetTabItemVisualData(PremiumShopItemDef def)
		{
			return new PremiumShopItemVisualData()
			{
				Name = def.Name,
				Description = def.Description,
				Price = GetPriceString(def.SkuId),
				Icon = _spritesDatabase.GetSprite(def.Icon),
				Def = def
			};
		}

		protected override void AddPurchasedItemById(string skuId, PurchaseEventArgs args)
		{
			// FirstOrDefault gives null when no definition has this SkuId, and the as-cast also
			// gives null for an entry of another type. In either case the purchase is logged and
			// nothing is claimed.
			var Shopitem = _definitions.PremiumShopItemDefs.FirstOrDefault(x => x.SkuId == skuId) as PremiumShopItemDef;
			if (Shopitem == null)
			{
				Debug.LogError("Can't find item with SKU: " + skuId);
				return;
			}
			// The raw receipt string from the purchase event is parsed so it can travel with the
			// claim command together with the definition Id.
			UnityPurchaseReceipt currentProduct = UnityPurchaseReceipt.FromString(args.purchasedProduct.receipt);
			SharedLogicCommand.PremiumShopModule.ClaimItem(Shopitem.Id, currentProduct);
		}
		
		protected override string GooglePublicLicenseKey()
		{
			return "GOOGLE_PLAY_PUBLIC_LICENSE_KEY";
		}

		protected override void AddAllProductsFromGameDefinitions(ConfigurationBuilder builder)
		{
			foreach (PremiumShopItemDef pr in _definitions.PremiumShopItemDefs)
			{
				// The Consumable type lets the same SKU be bought again after each purchase
				// completes.
				builder.AddProduct(pr.SkuId, ProductType.Consumable);
			}
		}
	}
}
