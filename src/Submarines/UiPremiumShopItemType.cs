/*
 * Shows one premium shop item (name, description, discount badge, best-buy badge and price) and
 * handles its buy button. Init injects dependencies, then fills the text fields through virtual
 * setters that subclasses override. Next it decides whether the item costs in-game currency or
 * goes through the store. A click logs a statistics event and then either opens a confirmation
 * dialog that spends in-game currency via SharedLogicCommand, or hands the SkuId to the Purchaser.
 */
using TMPro;
using UnityEngine;
using UnityDI;
using UnityEngine.UI;
using DraviBex.PremiumShop;
using DraviBex.Localization;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;


namespace Submarines
{

    public class UiPremiumShopItemType : UiPremiumShopItem
    {

        [SerializeField] protected TextMeshProUGUI _nameTM;
        [SerializeField] protected TextMeshProUGUI _descriptionTM;
        [SerializeField] protected TextMeshProUGUI _priceTM;
        [SerializeField] protected Image _selectImage;
        [SerializeField] protected Image _discountImage;
        [SerializeField] protected Image _bestBuyImage;
        [SerializeField] protected TextMeshProUGUI _discountText;

        [Dependency] protected Purchaser _purchaser;
        [Dependency] protected SubmarinePremiumShopModule _submarinePremium;
        [Dependency] protected ILocalization _localization;
        [Dependency] protected MoneyModule _moneyModule;
        [Dependency] protected SubmarinesModule _submarinesModule;
        [Dependency] protected Definitions _definitions;

        public override void Init(PremiumShopItemVisualData data)
        {
            // BuildUp runs before base.Init and the setters, because SetName, SetDescription and
            // the price lookup all use injected modules.
            ContainerHolder.Container.BuildUp(this);
            base.Init(data);
            SetName(data);
            SetDescription(data);
            SetDiscount(data);

            isIngamePrice = _submarinePremium.IsItemIngamePrice(data.Def);

            if (_priceDef == null) return;
            _priceDef.gameObject.SetActive(false);
            // If the item is flagged as in-game priced but has no price definition, it falls back
            // to showing the store price string.
            if (isIngamePrice && _submarinePremium.GetItemIngamePrice(data.Def) != null)
            {
                // The text price is cleared so only the price widget shows the in-game cost.
                SetText(_priceTM, "");
                _priceDef.gameObject.SetActive(true);
                _priceDef.SetDef(_submarinePremium.GetItemIngamePrice(data.Def));
            }
            else
            {
                SetText(_priceTM, data.Price);
            }
        }

        protected void SetBestBuy(PremiumShopItemVisualData data, bool isHasDiscount)
        {
            if (_bestBuyImage != null)
            {
                // data must be a SubmarinePremiumShopItemVisualData whenever _bestBuyImage is
                // assigned. The badge shows only when isBestBuy is set and the item also has a
                // discount.
                _bestBuyImage.gameObject.SetActiveFast((data as SubmarinePremiumShopItemVisualData).isBestBuy && isHasDiscount);
	        }
        }

        protected virtual void SetName(PremiumShopItemVisualData data)
        {
            SetText(_nameTM, _localization.Get(data.Name));
        }

        protected virtual void SetDescription(PremiumShopItemVisualData data)
        {
            SetText(_descriptionTM, _localization.Get(data.Description));
        }

        protected virtual void SetDiscount(PremiumShopItemVisualData data)
        {
            // A positive Discount of 25 renders as "-25%" and shows the discount image. Zero or
            // less hides the image and leaves the discount text as it was.
            int curDiscount = data.Def.Discount;
            SetBestBuy(data, curDiscount > 0);
            if (curDiscount > 0)
            {
                SetText(_discountText, $"-{curDiscount.ToString()}%");
                if (_discountImage != null)
                    _discountImage.gameObject.SetActiveFast(true);
            }
            else if (_discountImage != null)
                _discountImage.gameObject.SetActiveFast(false);
        }


        private void ShowSelectImage()
        {
            if (_selectImage != null)
                _selectImage.enabled = true;
        }

        private void HideSelectImage()
        {
            if (_selectImage != null)
                _selectImage.enabled = false;
        }

        /// <summary>
        /// Every text write goes through this method, so a prefab can leave any label unassigned.
        /// </summary>
        protected void SetText(TextMeshProUGUI textObject, string text)
        {
            if (textObject != null)
                textObject.text = text;
        }

        protected override void OnClickBuy(PremiumShopItemVisualData item)
        {
            OnTryBuy(item);
        }

        protected virtual void OnTryBuy(PremiumShopItemVisualData item)
        {
            // The click is recorded before the payment path is chosen, so it counts even if the
            // purchase is later cancelled or unaffordable.
            GameStatistics.OnPremiumShopItemClick(item.Def.Id);
            Debug.Log("Buy item " + item.Name);
            if (isIngamePrice)
            {
                BuyIngamePriceItem(item);
                return;
            }
            BuyPurchaserItem(item);
        }

        protected virtual void BuyIngamePriceItem(PremiumShopItemVisualData item)
        {
            var price = _submarinePremium.GetItemIngamePrice(item.Def);
            // The confirmation dialog opens only when the player can afford the price. Otherwise
            // the not-enough-money screen is shown for that price.
            if (_moneyModule.EnoughMoney(price))
            {
                MessageBoxScreen.Show(ShowMessage(item, price));
                return;
            }
            MessageBoxScreen.ShowNotEnoughMoney(price);
        }

        protected virtual MessageBoxDef ShowMessage(PremiumShopItemVisualData item, PriceDef price)
        {
            return new MessageBoxDef
            {
                Caption = _localization.Get("PremiumShopBuy"),
                Description = string.Format(_localization.Get("PremiumShopBuyDescription"), _localization.Get(item.Name), price.CurrencyAmount, _localization.Get(price.CurrencyType.ToString())),
                ButtonALabel = _localization.Get("OK"),
                ButtonAAction = () =>
                {
                    // Pressing OK sends the buy command for this definition Id. Cancel does
                    // nothing.
                    SharedLogicCommand.SubmarinePremiumShopModule.BuyPremiumItemForHard(item.Def.Id);
                },
                ButtonBLabel = _localization.Get("CANCEL"),
                ButtonBAction = () => { }
            };
        }

        protected virtual void BuyPurchaserItem(PremiumShopItemVisualData item)
        {
            // Store purchases go through the injected Purchaser, which is given the item's SkuId.
            _purchaser.BuyProductID(item.Def.SkuId);
        }
    }
}
