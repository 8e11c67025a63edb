/*
 * Drives a single store tile for one submarine definition and restyles it to match the player's
 * relation to that boat. Awake injects dependencies and resolves the definition from the
 * serialized id, then SetDef fills the name, icons, faction colour and price. SetDef then works
 * out a store state (owned, premium, unlocked, special offer or locked), and UpdateState routes it
 * to one view method. Each view method toggles images, materials, size and price layout. The store
 * menu controller reads State, CurrentColor, Def and Rect back to draw links between tiles and to
 * open the buy panel.
 */
using DraviBex.SharedLogic.Modules;
using S;
using System;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiSubmarineItem : MonoBehaviour
    {
        [Dependency]
        private DraviBex.SharedLogic.Definitions _definitions;
        [Dependency]
        private DraviBex.Localization.ILocalization _localization;
        [Dependency]
        private DraviBex.UI.SpritesDatabase _spritesDatabase;
        [Dependency]
        private LockerModule _lockerModule;
        [Dependency]
        private SubmarinesModule _submarinesModule;
        [Dependency]
        private SubmarineSpecialOffersModule _offersModule;
        [Dependency]
        private DraviBex.PremiumShop.Purchaser _purchaser;
        [SerializeField]
        private string _defId;
        [SerializeField]
        private GameObject _newItem;
        [SerializeField]
        private UIPriceItem _priceItem;
        [SerializeField]
        private TextMeshProUGUI _priceText;
        [SerializeField]
        private TextMeshProUGUI _titleText;
        [SerializeField]
        private Image _specialOffer;
        [SerializeField]
        private Image _statusImage;
        [SerializeField]
        private Image _hideImage;
        [SerializeField]
        private Image _classBoatIcon;
        [SerializeField]
        private Image _fractionFlagImage;
        [SerializeField]
        private Image _frameImage;
        [SerializeField]
        private Image _haveImage;
        [SerializeField]
        private Image _submarineIcon;
        [SerializeField]
        private Image _flagIcon;
        [SerializeField]
        private Image _bkgImage;
        [SerializeField]
        internal Image _arrow;
        [SerializeField]
        private Material _inactiveMaterial;
        [SerializeField]
        private System.Collections.Generic.List<SubmarineStateColor> _colorStateItem = new System.Collections.Generic.List<SubmarineStateColor>();
        [SerializeField]
        private System.Collections.Generic.List<SubmarineFactionColor> _colorFactionItem = new System.Collections.Generic.List<SubmarineFactionColor>();
        [SerializeField]
        private System.Collections.Generic.List<SubmarineTypeSprite> classBoatSprites = new System.Collections.Generic.List<SubmarineTypeSprite>();
        private RectTransform _rectTransform;
        private Button _button;
        /// <summary>
        /// Alias for _statusImage, assigned in Awake; SetFractionColor tints it, so it must be set
        /// before SetDef runs.
        /// </summary>
        private Image _borderImage;
        private SubmarineDef _def;
        /// <summary>
        /// Store state computed by SetDef; the menu controller reads it to pick link sprites and
        /// pass it to the buy panel.
        /// </summary>
        private SubmarineStoreState _currentState;
        private Color _currentColor;
        /// <summary>
        /// True when the definition has a SkuId, meaning it is sold for real money and its price is
        /// a store price string rather than an in-game price item.
        /// </summary>
        private bool isPremiumShop;

        public event Action<SubmarineDef> OnDefSetted;

        public RectTransform Rect
        {
            get
            {
                // Resolved lazily on first access and cached, so the controller can read it even
                // before this tile's Awake has run.
                if (_rectTransform == null)
                {
                    _rectTransform = GetComponent<RectTransform>();
                }
                return _rectTransform;
            }
        }
        public SubmarineStoreState State { get { return _currentState; } }
        public Color CurrentColor { get { return _currentColor; } }
        public SubmarineDef Def { get { return _def; } }

        private void Awake()
        {
            // Injection must come first: every [Dependency] field, including _definitions used on
            // the next lines, is null until BuildUp fills it.
            ContainerHolder.Container.BuildUp(this);
            _button = GetComponent<Button>();
            _def = _definitions.SubmarineDefDict[_defId];

            _borderImage = _statusImage;

            SetDef(_def);
            SetActiveView(true);
        }

        private void Update()
        {
            // Re-evaluated every frame, so the marker follows the locker module without any event
            // wiring.
            _newItem.SetActive(_lockerModule.IsUnlockedSubmarine(_def.Id));
        }

        public void SetDef(SubmarineDef def)
        {
            _def = def;
            // Base tile size; SetHasView later enlarges owned boats to 320x160, so calling SetDef
            // again resets a reused pooled tile.
            SetSize(260f, 130f);

            SetNameText(_localization.Get("Ships/" + def.Id));
            SetBoatIcon(_spritesDatabase.GetSprite(def.Icon + "_full"));
            SetCountryIcon(_spritesDatabase.GetSprite(def.Country));
            SetClassBoatIcon(def.BoatType);

            SetFractionColor(def.Faction);
            // Boats without a SkuId use an in-game price definition, and the store price text is
            // hidden; boats with a SkuId get a price string for a quantity of 1.
            if (string.IsNullOrEmpty(def.SkuId))
            {
                _priceItem.SetDef(_definitions.PriceDefDict[def.PriceId]);
                _priceText.gameObject.SetActive(false);
                isPremiumShop = false;
            }
            else
            {
                isPremiumShop = true;
                _priceText.text = _purchaser.GetPriceString(def.SkuId, 1);
            }
            // Ownership wins over everything else. Otherwise an id containing "prem" is Premium
            // whatever its lock, so a hypothetical "boat_prem" that is not owned shows as Premium
            // even while locked. A non-premium boat is Unlocked if its locker tag is open. A
            // locked boat is Special only when it is the current offer boat, and Locked otherwise.
            if (_submarinesModule.HasSubmarine(def.Id))
            {
                _currentState = SubmarineStoreState.AlreadyHas;
            }
            else
            {
                if (def.Id.Contains("prem"))
                {
                    _currentState = SubmarineStoreState.Premium;
                }
                else
                {
                    _currentState = !_lockerModule.IsLocked(def.LockerTagId) ? SubmarineStoreState.Unlocked : (IsOffer(def.Id) ? SubmarineStoreState.Special : SubmarineStoreState.Locked);
                }
            }
            UpdateState();
            // Raised only after the state view has been applied, so listeners see final colours
            // and state.
            if (OnDefSetted != null)
            {
                OnDefSetted.Invoke(def);
            }
        }

        private bool IsOffer(string id)
        {
            // True only when a SubmarineAndStore offer is running and the boat named by that
            // offer's id equals the given id.
            if (_offersModule.HasOffer(OfferType.SubmarineAndStore))
            {
                if (_offersModule.GetBoatNameOnOffer(_offersModule.GetCurrentOffer(OfferType.SubmarineAndStore).OfferId) == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Passing false shows the hide overlay and makes the button non-interactable. The offer
        /// badge is toggled only for Special tiles so that other states never reveal it.
        /// </summary>
        public void SetActiveView(bool active)
        {
            if (_hideImage != null)
            {
                _hideImage.gameObject.SetActiveFast(!active);
            }
            if (_button != null)
            {
                _button.interactable = active;
            }
            if (State == SubmarineStoreState.Special && _specialOffer != null)
            {
                _specialOffer.gameObject.SetActive(active);
            }
        }

        public void SetOfferView()
        {
            if (_specialOffer != null)
            {
                _specialOffer.gameObject.SetActive(true);
            }
            _priceText.gameObject.SetActive(true);
            // The displayed price comes from the offer's own SKU rather than the boat's, and the
            // in-game price item is hidden so the title can widen.
            _priceText.text = _purchaser.GetPriceString(_offersModule.GetPriceSkuId(_offersModule.GetCurrentOffer(OfferType.SubmarineAndStore)), 1);
            SetActivePrice(false);
        }

        private void SetSize(float x, float y)
        {
            (transform as RectTransform).sizeDelta = new Vector2(x, y);
        }
        
        /// <summary>
        /// Besides toggling the price item, it moves the title's right edge: -60 leaves room for
        /// the price when shown, -15 lets the title stretch when it is hidden.
        /// </summary>
        private void SetActivePrice(bool active)
        {
            if(_priceItem != null)
                _priceItem.SetActiveView(active);

            var titleRect = _titleText.transform as RectTransform;
            var addOffset = active ? -60f : -15f; 
            titleRect.offsetMax = new Vector2(addOffset, titleRect.offsetMax.y);
        }

        private void UpdateState()
        {
            // States without a case leave the visuals untouched.
            switch (_currentState)
            {
                case SubmarineStoreState.Premium:
                    SetPremiumView();
                    break;
                case SubmarineStoreState.AlreadyHas:
                    SetHasView();
                    break;
                case SubmarineStoreState.Unlocked:
                    SetUnLockedView();
                    break;
                case SubmarineStoreState.Locked:
                    SetLockedView();
                    break;
                case SubmarineStoreState.Special:
                    SetSpecialView();
                    break;
                default:
                    break;
            }
        }

        private Color GetColor(SubmarineStoreState state)
        {
            Color color = Color.white;
            SubmarineStateColor stateColor = _colorStateItem.Find(x => x.state == state);
            if (stateColor != null)
                color = stateColor.color;
            return color;
        }

        private void SetColorImage(Image image, Color color)
        {
            if (image != null)
                image.color = color;
        }

        private void SetNameText(string name)
        {
            if (_titleText != null)
                _titleText.text = name;
        }

        private void SetBoatIcon(Sprite sprite)
        {
            if (_submarineIcon != null)
                _submarineIcon.sprite = sprite;
        }

        private void SetCountryIcon(Sprite sprite)
        {
            if (_flagIcon != null)
                _flagIcon.sprite = sprite;
        }

        private void SetClassBoatIcon(SubmarineType type)
        {
            if (_classBoatIcon == null)
                return;

            // Stays null when no class sprite matches, so a reused tile clears the previous boat's
            // class icon instead of keeping it.
            Sprite classSprite = null;

            if (classBoatSprites.Count > 0)
            {
                var resultClass = classBoatSprites.Find(c => c.type == type);

                if (resultClass != null)
                {
                    classSprite = resultClass.GetSprite(type);
                }

            }         
            _classBoatIcon.sprite = classSprite;
        }

        private void SetFractionColor(SubmarineFaction fraction)
        {
            // Returns early without touching the border when the flag image is unassigned, so the
            // border keeps its previous colour in that case.
            if (_fractionFlagImage == null)
                return;

            Color color = Color.white;
            if (_colorFactionItem.Count > 0)
            {
                var factionColor = _colorFactionItem.Find(c => c.faction == fraction);

                if (factionColor != null)
                    color = factionColor.color;
            }

            _fractionFlagImage.color = color;
            _borderImage.color = color;
        }

        private void SetActiveImage(Image image, bool active)
        {
            if (image != null)
            {
                image.enabled = active;
            }    
        }

        /// <summary>
        /// Owned boats get the larger tile, the AlreadyHas frame colour and no price at all.
        /// </summary>
        private void SetHasView()
        {
            SetSize(320f, 160f);
            Color color = GetColor(SubmarineStoreState.AlreadyHas);
            _currentColor = color;
            SetActiveImage(_haveImage, false);
            SetActiveImage(_classBoatIcon, true);
            SetActiveImage(_borderImage, true);
            SetActiveImage(_frameImage, true);
            SetColorImage(_frameImage, color);
            SetActiveImage(_fractionFlagImage, true);
            SetFractionColor(_def.Faction);
            SetGreyScaleView(true);
            _priceText.gameObject.SetActive(false);
            SetActivePrice(false);
        }

        private void SetPremiumView()
        {
            Color color = GetColor(SubmarineStoreState.Premium);
            _currentColor = color;
            SetActiveImage(_haveImage, false);
            SetActiveImage(_classBoatIcon, true);
            SetActiveImage(_borderImage, true);
            SetActiveImage(_frameImage, true);
            SetColorImage(_frameImage, color);
            SetActiveImage(_fractionFlagImage, true);
            SetFractionColor(_def.Faction);
            SetGreyScaleView(true);

            // Real-money premium boats show the store price text with the price item hidden; other
            // premium boats show the in-game price item instead.
            if (isPremiumShop)
            {
                _priceText.gameObject.SetActive(true);
                SetActivePrice(false);
            }
            else
            {
                _priceText.gameObject.SetActive(false);
                SetActivePrice(true);
            }
                
        }

        private void SetLockedView()
        {
            // Locked tiles report white as their colour; GetLinkView copies this onto links
            // pointing at them.
            _currentColor = Color.white;
            SetActiveImage(_haveImage, false);
            SetActiveImage(_classBoatIcon, true);
            SetActiveImage(_borderImage, true);
            SetActiveImage(_fractionFlagImage, true);
            SetFractionColor(_def.Faction);
            // Passing false applies the inactive material, so only locked tiles use it; all other
            // views clear the material back to the default.
            SetGreyScaleView(false);
            SetActiveImage(_frameImage, false);
            _priceText.gameObject.SetActive(false);
            SetActivePrice(false);
        }

        private void SetUnLockedView()
        {
            SetActiveImage(_haveImage, false);
            SetActiveImage(_classBoatIcon, true);
            SetActiveImage(_borderImage, true);
            SetActiveImage(_fractionFlagImage, true);
            SetFractionColor(_def.Faction);
            SetGreyScaleView(true);
            SetActiveImage(_frameImage, false);
            // Read after SetFractionColor, so CurrentColor becomes the faction colour; reversing
            // these steps would report the previous tile's colour.
            _currentColor = _borderImage.color;
            _priceText.gameObject.SetActive(false);
            SetActivePrice(true);
        }

        private void SetSpecialView()
        {
            SetActiveImage(_haveImage, false);
            SetActiveImage(_classBoatIcon, true);
            SetActiveImage(_borderImage, true);
            SetActiveImage(_fractionFlagImage, true);
            SetFractionColor(_def.Faction);
            SetGreyScaleView(true);
            SetActiveImage(_frameImage, false);
            _currentColor = _borderImage.color;
            // Uses the shared offer view, which shows the badge and the offer price and hides the
            // price item.
            SetOfferView();
        }

        private void SetGreyScaleView(bool active)
        {
            // A null material makes Unity UI fall back to its default, which undoes an earlier
            // inactive material.
            var material = active ? null : _inactiveMaterial;
            if (_flagIcon != null)
                _flagIcon.material = material;
            if (_submarineIcon != null)
                _submarineIcon.material = material;
            if (_bkgImage != null)
                _bkgImage.material = material;
        }

        [Serializable]
        private class SubmarineStateColor
        {
            public SubmarineStoreState state;
            public Color color;
        }

        [Serializable]
        private class SubmarineFactionColor
        {
            public SubmarineFaction faction;
            public Color color;
        }
    }
}
