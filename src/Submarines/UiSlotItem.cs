/*
 * Shows one submarine slot as loaded, empty or buy-slot. Dependencies are injected in Awake, so
 * SetState must run after it. SetState records the slot index, hides all three state containers
 * and shows the one for the new state. Loaded fills boat name, art, level, country, flag, class
 * and a bonus percentage from the module and definitions. BuySlot shows the next slot's price and
 * any level lock. Selected and IsActive toggle highlight images, and Selected also recolors the
 * level badge and class icon.
 */
using System;
using System.Linq;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using Submarines;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using S;

namespace Submarines
{
public partial class UiSlotItem : MonoBehaviour
{
    public enum State
    {
        Loaded,
        Empty,
        BuySlot,
        /// <summary>
        /// Occupied has the same value as Loaded, so the Loaded case also handles it and
        /// CurrentState cannot tell the two apart.
        /// </summary>
        Occupied = Loaded
    }

    [Dependency]
    private SubmarinesModule _submarinesModule;
    [Dependency]
    private Definitions _definitions;
    [Dependency]
    private DraviBex.Localization.ILocalization _localization;
    [Dependency]
    private DraviBex.UI.SpritesDatabase _spritesDatabase;
    [SerializeField]
    private GameObject _stateLoadedContainer;
    [SerializeField]
    private GameObject _stateEmptyContainer;
    [SerializeField]
    private GameObject _stateBuySlotContainer;
    [SerializeField]
    private GameObject _unlocksOnLevel;
    [SerializeField]
    private TextMeshProUGUI _unlocksOnLevelText;
    [SerializeField]
    private Image _unlocksOnImage;
    [SerializeField]
    private Sprite _silverSprite;
    [SerializeField]
    private Sprite _goldSprite;
    [SerializeField]
    private UIPriceItem _priceItem;
    [SerializeField]
    private Image _activeImage;
    [SerializeField]
    private Image _selectImage;
    [SerializeField]
    private TextMeshProUGUI _boatTitleText;
    [SerializeField]
    private TextMeshProUGUI _LvlText;
    [SerializeField]
    private Image _LvlImage;
    [SerializeField]
    private TextMeshProUGUI _fatigueText;
    [SerializeField]
    private Image _boatImage;
    [SerializeField]
    private Image _countryImage;
    [SerializeField]
    private Image _flagImage;
    [SerializeField]
    private Image _classIcon;
    [SerializeField]
    private Color _fatigueColor;
    [SerializeField]
    private Color _defoultColor;
    [SerializeField]
    private Color _activeBoatColor;
    [SerializeField]
    private System.Collections.Generic.List<SubmarineFactionSprites> flagSprites = new System.Collections.Generic.List<SubmarineFactionSprites>();
    [SerializeField]
    private System.Collections.Generic.List<SubmarineTypeSprite> classSprites = new System.Collections.Generic.List<SubmarineTypeSprite>();
    /// <summary>
    /// Slot index passed to GetSubmarine and RecalcFatigue when the state is Loaded.
    /// </summary>
    private int _currentIndex;
    private bool _selected;
    private bool _isActive;
    private State _currentState;

    public int Index { get { return _currentIndex; } }

    void Awake()
    {
        ContainerHolder.Container.BuildUp<UiSlotItem>(this);
    }

    // API
    public bool Selected
    {
        get { return _selected; }
        set
        {
            _selected = value;
            SetSelectedImage(_selected);
            SetActiveColor(_selected);
        }
    }
    public bool IsActive
    {
        get { return _isActive; }
        set
        {
            _isActive = value;
            SetActiveImage(_isActive);
        }
    }
    public State CurrentState { get { return _currentState; } }

    public void SetState(int slotIndex, State state)
    {
        _currentIndex = slotIndex;
        _currentState = state;

        _stateLoadedContainer.SetActive(false);
        _stateEmptyContainer.SetActive(false);
        _stateBuySlotContainer.SetActive(false);

        switch (state)
        {
            case State.Loaded:
                {

                    SubmarineItem submarineItem = _submarinesModule.GetSubmarine(_currentIndex);
                    // Fatigue is recalculated for the same slot index through the shared logic
                    // command before the view is filled.
                    SharedLogicCommand.SubmarinesModule.RecalcFatigue(_currentIndex);
                    SetStateBoatSlot(submarineItem);

                    _stateLoadedContainer.SetActive(true);
                }
                break;
            case State.Empty:
                {

                    _stateEmptyContainer.SetActive(true);

                }
                break;
            case State.BuySlot:
                {
                    // Overwrites the cached _price on every BuySlot call, so the Price property
                    // then returns this value.
                    _price = _definitions.PriceDefDict[_submarinesModule.GetNextSlot().PriceId];
                    SubmarineSlotDef slotDef = _submarinesModule.GetNextSlot();
                    // A positive UnlocksOnLevel shows the lock with that level number. Zero or
                    // less hides the lock.
                    if (slotDef.UnlocksOnLevel > 0)
                    {                        
                        SetLockView(true, slotDef.UnlocksOnLevel, _price);
                    }
                    else
                    {                        
                        SetLockView(false, 0, _price);
                    }
                    _priceItem.SetDef(_price);
                    _stateBuySlotContainer.SetActive(true);
                }
                break;
            default:
                break;
        }

    }

    private void SetLockView(bool isLock, int lvl, PriceDef price)
    {
        _unlocksOnLevel.SetActiveFast(isLock);
        _unlocksOnLevelText.text = isLock ? lvl.ToString() : string.Empty;
        _unlocksOnImage.gameObject.SetActiveFast(isLock);

        // Both offsets get the same vector: (-100, 60) without a lock and (-20, 20) with one. Only
        // the price item's RectTransform moves.
        Vector2 offsetMax = !isLock ? new Vector2(-100, 60) : new Vector2(-20, 20);
        Vector2 offsetMin = !isLock ? new Vector2(-100, 60) : new Vector2(-20, 20);

        (_priceItem.transform as RectTransform).offsetMax = offsetMax;
        (_priceItem.transform as RectTransform).offsetMin = offsetMin;

        // Coins select the silver sprite and any other currency selects the gold one. The sprite
        // is set even when the lock image is hidden.
        _unlocksOnImage.sprite = price.CurrencyType == MoneyType.Coins ? _silverSprite : _goldSprite;
    }


    PriceDef _price = null;
    /// <summary>
    /// Loads the price lazily from the next slot's price id only when nothing is cached. After that
    /// it returns the cached value until a BuySlot SetState replaces it.
    /// </summary>
    public PriceDef Price
    {
        get
        {
            if (_price == null)
            {
                _price = _definitions.PriceDefDict[_submarinesModule.GetNextSlot().PriceId];
            }
            return _price;
        }
    }

    void SetStateBoatSlot(SubmarineItem item)
    {
        SubmarineDef template = _definitions.SubmarineDefDict[item.ItemId];
        // The localization key is "Ships/" plus the definition id. The boat art is the sprite
        // named by the icon plus "_full".
        SetNameText(_localization.Get("Ships/" + template.Id));
        SetSubmarineIcon(_spritesDatabase.GetSprite(template.Icon + "_full"));
        SetLvlText(_submarinesModule.SubmarineLevel(item));
        SetCountryIcon(_spritesDatabase.GetSprite(template.Country));

        SetFlagImage(template.Faction);
        SetClassImage(template.BoatType);

        // Shows the reward coefficient above 1 as a bonus. A coefficient of 1.25 gives 0.25, which
        // is shown as "+25%" in the fatigue text field.
        SetXpText(_submarinesModule.GetRewardCoeff(item)-1);
    }

    // PROTOTYPES

    void SetActiveImage(bool activ)
    {
        if (_activeImage != null) _activeImage.enabled = activ;
    }

    void SetSelectedImage(bool select)
    {
        if (_selectImage != null) _selectImage.enabled = select;
    }

    void SetNameText(string name)
    {
        if (_boatTitleText != null) _boatTitleText.text = name;
    }

    void SetLvlText(int lvl)
    {
        if (_LvlText != null) _LvlText.text = lvl.ToString();
    }

    void SetFatigueText(float fatigue)
    {
        if (_fatigueText == null) return;
        // A fatigue of 0.374 becomes 37 and shows as "37%". Values below 1 use the fatigue color,
        // and 1 or more use the default color.
        _fatigueText.text = Mathf.RoundToInt(fatigue * 100).ToString() + "%";
        Color colorFatigue = fatigue < 1 ? _fatigueColor : _defoultColor;
        _fatigueText.color = colorFatigue;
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
            // Same lookup as the fraction button: the first matching entry's sprite, or null when
            // there is none, which clears the flag.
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
            // The first entry with this boat type supplies the sprite. With no match, the class
            // icon is cleared.
            SubmarineTypeSprite f = classSprites.Find((c) => { return c.type == type; });

            if (f != null)
            {
                classSprite = f.GetSprite(type);
            }
        }

        _classIcon.sprite = classSprite;        
    }

    void SetActiveColor(bool active)
    {
        // A selected slot tints the level badge and class icon with the active color, and a
        // deselected one returns them to the default color.
        Color color = active ? _activeBoatColor : _defoultColor;

        SetLvlImageColor(color);
        SetClassImageColor(color);
    }

    void SetLvlImageColor(Color color)
    {
        if (_LvlImage != null)
        {
            _LvlImage.color = color;
        }
    }

    void SetClassImageColor(Color color)
    {
        if (_classIcon != null)
        {
            _classIcon.color = color;
        }
    }

    void SetXpText(float xpValue)
    {
        if (_fatigueText == null) return;
        // Always prefixed with "+". The color flips to default only at 1 or more, that is at
        // "+100%" and above.
        _fatigueText.text = "+" + (Mathf.RoundToInt(xpValue * 100)).ToString() + "%";
        Color colorFatigue = xpValue < 1 ? _fatigueColor : _defoultColor;
        _fatigueText.color = colorFatigue;
    }

    private float CalculateCurrentFatigue(SubmarineItem item)
    {
        // Takes the highest FatigueLvl among fatigue definitions for this boat. LINQ Max throws if
        // the boat has no such definitions.
        int maxFatigueLvl = _definitions.SubmarinesFatigueDefs.Where(a => a.SubmarineId == item.ItemId).Max(a => a.FatigueLvl);
        // Fraction of fatigue remaining: with a maximum of 5 and a current level of 2, the result
        // is (5 - 2) / 5 = 0.6. A maximum of 0 gives a non-finite result.
        float result = (maxFatigueLvl - item.FatigueLevel) / (float)maxFatigueLvl;
        return result;

    }
}
}
