/*
 * Builds the premium shop from shop definitions, grouped by tab id, and shows only currently
 * available offers on the "Special" tab. After dependency injection, Start subscribes to premium,
 * store-purchase and submarine-purchase events, and OnDestroy unsubscribes from them. A successful
 * store purchase reloads the shop and then reopens the bought item's tab, or closes the shop for
 * special offers. If a reload leaves nothing to show, the menu goes back and closes itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraviBex.Localization;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using UnityDI;

namespace Submarines
{
	public class UiPremiumShopMenu : UiPremiumShop
	{
		private string lastTab;

		[Dependency]
		private ILocalization _localization;

		[Dependency]
		private Definitions _definitions;

		[Dependency]
		private PremiumModule _premiumModule;

		[Dependency]
		private Gui _gui;

		[Dependency]
		private SubmarineSpecialOffersModule _offersModule;

		[Dependency]
		protected SubmarinesModule _submarinesModule;

		protected override void Start()
		{
			// Injection must happen before base.Start and the subscriptions below, since they use
			// the injected modules.
			ContainerHolder.Container.BuildUp(this);
			base.Start();
			// Each handler is wrapped in a new delegate here and in OnDestroy. Delegates with the
			// same target and method compare equal, so the unsubscribe matches.
			this._premiumModule.OnBuyPremium.Subscribe(new Action(this.OnBuyPremiumComplete));
			this._purchaser.OnPurchaseSuccessfull += this.OnProductsSuccess;
			this._submarinesModule.OnBuySubmarine.Subscribe(new Action<int, int>(this.OnBuySubmarineComplite));
		}

		protected void OnEnable()
		{
			ContainerHolder.Container.BuildUp(this);
			this._mainScreenController = _gui.Get<UiMainScreenController>();
		}

		protected void OnProductsSuccess(string productId)
		{
			// Store product ids may carry this prefix. It is stripped so the id can match a
			// definition's SkuId in OnOpenAfterBuy.
			string text = "group_b_";
			if (productId.Contains(text))
			{
				productId = productId.Replace(text, "");
			}
			// Reloading first rebuilds the tabs, so the tab selected next exists and a bought
			// special offer has already dropped out.
			this.Load();
			this.OnOpenAfterBuy(productId);
		}

		protected virtual void OnBuySubmarineComplite(int serialId, int slotIndex)
		{
			var submarine = _submarinesModule.GetSubmarine(slotIndex);
			DraviBex.SharedLogicClient.SharedLogicCommand.SubmarinesModule.SetActiveSubmarine(submarine.SerialId);
		}

		public override void SelectTab(string tab, bool fromInitialisation = false)
		{
			base.SelectTab(tab, fromInitialisation);
		}

		protected override void TabSelected(string tab)
		{
			base.TabSelected(tab);
			this._mainScreenController.SetTabView(tab);
			this.lastTab = tab;
		}

		protected override void Load()
		{
			base.Clean();
			this.itemsInShop.Clear();
			var groups = from d in this._shopDefs
			group d by d.TabId;
			foreach (var group in groups)
			{
				List<SubmarinePremiumShopItemVisualData> tabItems = new List<SubmarinePremiumShopItemVisualData>();
				PremiumShopItemDef lastDef = null;
				foreach (PremiumShopItemDef def in group)
				{
					lastDef = def;
					tabItems.Add(this.GetTabItemVisualData(def));
				}
				// Every definition in the group has the same TabId, and tab data is built from
				// TabId alone, so the last one is enough.
				PremiumShopTabVisualData tabVisualData = this.GetTabVisualData(lastDef);
				List<SubmarinePremiumShopItemVisualData> shownItems = (tabVisualData.TabType == "Special") ? this.ClearSpecialOffers(tabItems) : tabItems;
				// A tab that ends up empty is not created, and it adds nothing to itemsInShop.
				if (shownItems.Count > 0)
				{
					this.SetBestBuyFlag(shownItems);
					this.CreateTab(tabVisualData, shownItems.ToArray());
				}
				this.itemsInShop.AddRange(shownItems);
			}
			// The first shown item's tab is selected, which is the first non-empty tab.
			if (this.itemsInShop.Count > 0)
			{
				this.SelectTab(this.itemsInShop[0].Def.TabId, true);
			}
			else
			{
				_gui.GoBack();
				_gui.Close(base.gameObject);
			}
		}

		/// <summary>
		/// Flags the item with the highest Discount. Ties keep the earliest item: for discounts 10,
		/// 30, 30, index 1 is flagged. The list must not be empty, which Load ensures.
		/// </summary>
		protected void SetBestBuyFlag(List<SubmarinePremiumShopItemVisualData> items)
		{
			int index = 0;
			int discount = items[0].Def.Discount;
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i].Def.Discount > discount)
				{
					index = i;
					discount = items[i].Def.Discount;
				}
			}
			items[index].isBestBuy = true;
		}

		private void OnOpenAfterBuy(string productId)
		{
			// Looks the product up by SkuId, after the prefix has been stripped. An unknown
			// product leaves the current tab as it is.
			PremiumShopItemDef premiumShopItemDef = this._definitions.PremiumShopItemDefs.Find((PremiumShopItemDef a) => a.SkuId == productId);
			if (premiumShopItemDef != null)
			{
				if (premiumShopItemDef.TabId == "Special")
				{
					this._gui.GoBack();
					this._gui.Close(base.gameObject);
					return;
				}
				this.SelectTab(premiumShopItemDef.TabId, false);
			}
		}

		/// <summary>
		/// Keeps only items that some available offer points to through its PremiumItemId. An item
		/// matched by two offers is added twice.
		/// </summary>
		private List<SubmarinePremiumShopItemVisualData> ClearSpecialOffers(List<SubmarinePremiumShopItemVisualData> items)
		{
			List<SubmarinePremiumShopItemVisualData> offerItems = new List<SubmarinePremiumShopItemVisualData>();
			if (this._offersModule == null)
			{
				// Resolved lazily in case this runs before injection.
				this._offersModule = ContainerHolder.Container.Resolve<SubmarineSpecialOffersModule>(null);
			}
			List<SpecialOfferState> availableOffers = this._offersModule.GetAvailableOffers();
			foreach (SubmarinePremiumShopItemVisualData item in items)
			{
				foreach (SpecialOfferState offer in availableOffers)
				{
					if (this._definitions == null)
					{
						this._definitions = ContainerHolder.Container.Resolve<Definitions>(null);
					}
					OfferDef offerDef = this._definitions.OfferDefs.Find((OfferDef a) => a.Id == offer.OfferId);
					if (offerDef != null && offerDef.PremiumItemId == item.Def.Id)
					{
						offerItems.Add(item);
					}
				}
			}
			return offerItems;
		}

		private void OnBuyPremiumComplete()
		{
			MessageBoxScreen.Show(new MessageBoxDef
			{
				Caption = this._localization.Get("PremiumBuy"),
				Description = this._localization.Get("PremiumBuyDescription"),
				ButtonALabel = this._localization.Get("OK")
			});
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			this._premiumModule.OnBuyPremium.Unsubscribe(new Action(this.OnBuyPremiumComplete));
			this._purchaser.OnPurchaseSuccessfull -= this.OnProductsSuccess;
			this._submarinesModule.OnBuySubmarine.Unsubscribe(new Action<int, int>(this.OnBuySubmarineComplite));
		}

		protected override PremiumShopTabVisualData GetTabVisualData(PremiumShopItemDef def)
		{
			return new PremiumShopTabVisualData
			{
				Icon = this._spritesDatabase.GetSprite(def.TabId),
				Name = def.TabId,
				TabType = def.TabId
			};
		}

		protected override void OnBuyItem(PremiumShopItemVisualData item)
		{
		}

		protected SubmarinePremiumShopItemVisualData GetTabItemVisualData(PremiumShopItemDef def)
		{
			return new SubmarinePremiumShopItemVisualData
			{
				Name = def.Name,
				Description = def.Description,
				Price = this._purchaser.GetPriceString(def.SkuId, decimal.One),
				Icon = this._spritesDatabase.GetSprite(def.Icon),
				Def = def,
				isBestBuy = false
			};
		}

		private List<SubmarinePremiumShopItemVisualData> itemsInShop = new List<SubmarinePremiumShopItemVisualData>();
	}
}
