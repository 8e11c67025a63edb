/*
 * Shows one premium shop card: Init sets the icon when one is assigned and binds the buy button so
 * that a click passes this card's data to OnClickBuy, which subclasses fill in.
 */
using Submarines;
using UnityEngine;
using UnityEngine.UI;

namespace DraviBex.PremiumShop
{
    /// <summary>
    /// A card of the premium shop: its icon, its price and its buy button.
    /// </summary>
    public class UiPremiumShopItem : MonoBehaviour
    {
        [SerializeField]
        protected UIPriceItem _priceDef;
        [SerializeField]
        protected Image _icon;
        [SerializeField]
        protected Button _buyButton;

        protected bool isIngamePrice;

        public virtual void Init(PremiumShopItemVisualData data)
        {
            if (_icon != null)
            {
                _icon.sprite = data.Icon;
            }
            // Clearing first keeps a card that is set up again from also buying the item it showed
            // before.
            _buyButton.onClick.RemoveAllListeners();
            _buyButton.onClick.AddListener(() => OnClickBuy(data));
        }

        protected virtual void OnClickBuy(PremiumShopItemVisualData item)
        {
        }
    }
}
