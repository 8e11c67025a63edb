/*
 * Shows one special-offer boat card and starts its purchase. SetOfferSlot injects its own
 * dependencies, resolves the offered boat's definition through the offer module, fills name, art,
 * country, flag, class and the store price, and connects the button to the OnClick event. A click
 * runs OnClickBuy, which asks the purchaser to buy the offer's SKU only when a slot can be bought
 * or an empty slot exists. Otherwise it shows a message box.
 */
using System;
using S;
using UnityEngine;
using UnityEngine.UI;
using Submarines;
using DraviBex.SharedLogic.Modules;
using TMPro;

namespace Submarines
{
public partial class UiSlotOffer : MonoBehaviour
{
    [UnityDI.Dependency]
    private DraviBex.SharedLogic.Definitions _definitions;
    [UnityDI.Dependency]
    private SubmarineSpecialOffersModule _offerModule;
    [UnityDI.Dependency]
    private SubmarinesModule _submarinesModule;
    [UnityDI.Dependency]
    private DraviBex.Localization.ILocalization _localization;
    [UnityDI.Dependency]
    private DraviBex.UI.SpritesDatabase _spritesDatabase;
    [UnityDI.Dependency]
    private DraviBex.PremiumShop.Purchaser _purchaser;
    [SerializeField]
    private Button _button;
    [SerializeField]
    private TextMeshProUGUI _priceText;
    [SerializeField]
    private TextMeshProUGUI _boatTitleText;
    [SerializeField]
    private Image _boatImage;
    [SerializeField]
    private Image _countryImage;
    [SerializeField]
    private Image _flagImage;
    [SerializeField]
    private Image _classIcon;
    [SerializeField]
    private System.Collections.Generic.List<SubmarineFactionSprites> flagSprites = new System.Collections.Generic.List<SubmarineFactionSprites>();
    [SerializeField]
    private System.Collections.Generic.List<SubmarineTypeSprite> classSprites = new System.Collections.Generic.List<SubmarineTypeSprite>();

    public event Action OnClick;

    public void SetOfferSlot(SpecialOfferState offer)
    {
        // Injection happens here rather than in Awake, so dependencies exist only once
        // SetOfferSlot has been called.
        UnityDI.ContainerHolder.Container.BuildUp<UiSlotOffer>(this);

        SubmarineDef template = 
            _definitions.SubmarineDefDict[_offerModule.GetBoatNameOnOffer(offer.OfferId)];
        SetNameText(_localization.Get("Ships/" + template.Id));
        SetSubmarineIcon(_spritesDatabase.GetSprite(template.Icon + "_full"));
        SetCountryIcon(_spritesDatabase.GetSprite(template.Country));
        SetFlagImage(template.Faction);
        SetClassImage(template.BoatType);

        // The shown price is the purchaser's string for the offer's SKU, the same SKU that
        // BuyPurchaser later buys.
        _priceText.text = _purchaser.GetPriceString
           (_offerModule.GetPriceSkuId(offer), decimal.One);

        // The button listener raises OnClick. The handler added on the next line keeps OnClick
        // non-null by the time a click can arrive.
        if (_button != null) _button.onClick.AddListener(() =>
        { OnClick(); });

        OnClick += () => OnClickBuy(offer);
    }

    // SLOTS PROTOTYPE

    void SetNameText(string name)
    {
        if (_boatTitleText != null) _boatTitleText.text = name;
    }

    void SetSubmarineIcon(Sprite sprite)
    {
        if (_boatImage != null)
        {
            _boatImage.sprite = sprite;
        }
    }

    void SetCountryIcon(Sprite sprite)
    {
        if (_countryImage != null)
        {
            _countryImage.sprite = sprite;
        }
    }

    void SetFlagImage(SubmarineFaction faction)
    {
        if (_flagImage == null) return;
        Sprite flagSprite = null;
        if (flagSprites.Count > 0)
        {
            // The first entry with this faction supplies the flag, or null when there is no match.
            SubmarineFactionSprites sprites = flagSprites.Find((f) => { return f.faction == faction; });

            if (sprites != null)
            {
                flagSprite = sprites.GetSprite(faction);
            }
        }

        _flagImage.sprite = flagSprite;
    }

    void SetClassImage(SubmarineType type)
    {
        if (_classIcon == null) return;
        Sprite classSprite = null;
        if (classSprites.Count > 0)
        {
            // The first entry with this boat type supplies the class icon, or null when there is
            // no match.
            SubmarineTypeSprite f = classSprites.Find((c) => { return c.type == type; });

            if (f != null)
            {
                classSprite = f.GetSprite(type);
            }
        }

        _classIcon.sprite = classSprite;
    }

    // OFFERINGS BUTTON

    void OnTryBuy(SpecialOfferState offer)
    {
        // Logs the offer id, then passes the offer on to the overridable purchase step.
        Debug.Log("Buy item " + offer.OfferId);
        BuyPurchaser(offer);
    }

    void OnClickBuy(SpecialOfferState offer)
    {
        int slot = _submarinesModule.GetEmptySlot();
        // GetEmptySlot returning -1 counts as no empty slot. The purchase still goes ahead if a
        // new slot is available to buy.
        if (_submarinesModule.SlotAvailableToBuy() || slot != -1)
        {
            OnTryBuy(offer);
        }
        else
        {
            // Shown when there is no empty slot and none to buy. The single OK button's action is
            // empty.
            MessageBoxScreen.Show(new MessageBoxDef()
            {
                Caption = _localization.Get("AllSlot"),
                Description = _localization.Get("AllSlotDescription"),
                ButtonALabel = _localization.Get("OK"),
                ButtonAAction = () =>
                {

                },
            });
        }
    }

    /// <summary>
    /// Protected and virtual, so a subclass can override how the SKU is bought.
    /// </summary>
    protected virtual void BuyPurchaser(SpecialOfferState offer)
    {
        _purchaser.BuyProductID(_offerModule.GetPriceSkuId(offer));
    }

}
}
