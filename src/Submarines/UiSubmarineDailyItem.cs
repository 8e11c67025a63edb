/*
 * Draws one day of a daily rewards track, with a default reward and a premium reward. SetData
 * first resets every visual to its default state. It then applies the available, premium-available
 * and claimed states in a fixed order, so later states override earlier ones. GetDataDef turns
 * each reward definition into a small record of icon, name, count and layout type.
 * SetDefaultReward and SetPremiumReward then show that record in either the currency layout or the
 * single-item layout. The setters skip any unassigned reference, so a prefab may leave pieces out.
 */
using System;
using System.Globalization;
using Coffee.UIExtensions;
using DraviBex.SharedLogic.Defs;
using DraviBex.SharedLogic.Modules;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiSubmarineDailyItem : MonoBehaviour
    {
        [Dependency]
        private DraviBex.UI.SpritesDatabase _spritesDatabase;
        [Dependency]
        private DraviBex.Localization.ILocalization _localizationData;
        [SerializeField]
        private TextMeshProUGUI _txtDay;
        [SerializeField]
        private TextMeshProUGUI _txtLabel;
        [SerializeField]
        private UIGradient _bgGradient;
        /// <summary>
        /// Gradient pairs for the three day states: default, available and claimed, applied in that
        /// order by SetData.
        /// </summary>
        [SerializeField]
        private Color _topDefault;
        [SerializeField]
        private Color _bottomDefault;
        [SerializeField]
        private Color _topAvailable;
        [SerializeField]
        private Color _bottomAvailable;
        [SerializeField]
        private Color _topClaimed;
        [SerializeField]
        private Color _bottomClaimed;
        /// <summary>
        /// Day and label text color once the day is claimed; _defoultColor is used otherwise, and
        /// also for unclaimed premium text.
        /// </summary>
        [SerializeField]
        private Color _cliamedColorText;
        [SerializeField]
        private Color _defoultColor;
        /// <summary>
        /// Premium reward text color once the premium reward is claimed.
        /// </summary>
        [SerializeField]
        private Color _claimedColorPrem;
        [SerializeField]
        private Image _bgImagePrem;
        /// <summary>
        /// Premium background sprites for the default, available and claimed states.
        /// </summary>
        [SerializeField]
        private Sprite _defaultSpritePrem;
        [SerializeField]
        private Sprite _availableSpritePrem;
        [SerializeField]
        private Sprite _claimedSpritePrem;
        [SerializeField]
        private Image _claimedImage;
        [SerializeField]
        private Image _lockImagePrem;
        /// <summary>
        /// Container whose top edge is raised for the available day.
        /// </summary>
        [SerializeField]
        private RectTransform _defaultContainer;
        /// <summary>
        /// Currency rewards use the "many" containers and item rewards the "single" ones; only one
        /// container of each pair is shown at a time.
        /// </summary>
        [SerializeField]
        private RectTransform _manyRewardContainer;
        [SerializeField]
        private RectTransform _singleRewardContainer;
        [SerializeField]
        private TextMeshProUGUI _manyRewardAmount;
        [SerializeField]
        private TextMeshProUGUI _manyRewardLabel;
        [SerializeField]
        private Image _manyReardIcon;
        [SerializeField]
        private TextMeshProUGUI _singleRewardAmount;
        [SerializeField]
        private TextMeshProUGUI _singleRewardLabel;
        [SerializeField]
        private Image _singleRewardIcon;
        /// <summary>
        /// Premium counterparts of the reward layout above, chosen the same way.
        /// </summary>
        [SerializeField]
        private RectTransform _manyRewardContainerPrem;
        [SerializeField]
        private RectTransform _singleRewardContainerPrem;
        [SerializeField]
        private TextMeshProUGUI _manyRewardAmountPrem;
        [SerializeField]
        private TextMeshProUGUI _manyRewardLabelPrem;
        [SerializeField]
        private Image _manyReardIconPrem;
        [SerializeField]
        private TextMeshProUGUI _singleRewardAmountPrem;
        [SerializeField]
        private TextMeshProUGUI _singleRewardLabelPrem;
        [SerializeField]
        private Image _singleRewardIconPrem;

        public void SetData(SubmarineDailyRewardsVisualData data)
        {
            // Dependencies are filled before GetDataDef needs the sprite database and
            // localization.
            ContainerHolder.Container.BuildUp(this);
            SetText(_txtDay, data.Day.ToString());
            // Every visual is set to its default first, so an item reused for another day drops
            // its previous state.
            SetColorGaradient(_bgGradient, _topDefault, _bottomDefault);
            SetImage(_bgImagePrem, _defaultSpritePrem);
            SetActiveImage(_claimedImage, false);
            SetActiveImage(_lockImagePrem, false);
            SetColorText(_txtDay, data.IsClaimed ? _cliamedColorText : _defoultColor);
            SetColorText(_txtLabel, data.IsClaimed ? _cliamedColorText : _defoultColor);
            // An offsetMax of (0, 25) lifts the container's top edge by 25 units for the available
            // day; (0, 0) puts it back.
            SetSize(data.IsAvailable ? new Vector2(0f, 25f) : new Vector2(0f, 0f));

            // Premium text color depends only on the premium claim, not on the default claim.
            var colourPrem = data.IsClaimedPrem ? _claimedColorPrem : _defoultColor;
            SetColorText(_manyRewardLabelPrem, colourPrem);
            SetColorText(_manyRewardAmountPrem, colourPrem);
            SetColorText(_singleRewardAmountPrem, colourPrem);
            SetColorText(_singleRewardLabelPrem, colourPrem);

            if (data.IsAvailable)
            {
                SetColorGaradient(_bgGradient, _topAvailable, _bottomAvailable);
            }

            if (data.IsAvailablePrem)
            {
                SetImage(_bgImagePrem, _availableSpritePrem);
                // The lock shows only on an available premium reward when the player lacks
                // premium.
                SetActiveImage(_lockImagePrem, !data.IsHasPrem);
            }

            // Claimed is applied after available, so a day that is both ends with the claimed
            // gradient and checkmark, though it keeps the 25-unit raise.
            if (data.IsClaimed)
            {
                SetActiveImage(_claimedImage, true);
                SetColorGaradient(_bgGradient, _topClaimed, _bottomClaimed);
            }

            if (data.IsClaimedPrem)
            {
                // The claimed premium sprite overrides the available one set above.
                SetImage(_bgImagePrem, _claimedSpritePrem);
            }

            SetDefaultReward(GetDataDef(data.defaultReward));
            SetPremiumReward(GetDataDef(data.premiumReward));
        }

        private void SetSize(Vector2 xy)
        {
            // rect is the same RectTransform as _defaultContainer; offsetMax is its upper-right
            // corner's offset from the anchors.
            var rect = _defaultContainer.transform as RectTransform;
            rect.offsetMax = xy;
        }

        private void SetDefaultReward(DailyVisualData data)
        {
            // GetDataDef only yields Money or Emblem, so one of the two branches always runs and
            // switches the layout pair.
            if (data.Type == TypeReward.Money)
            {
                SetActiveRectTransform(_manyRewardContainer,true);
                SetActiveRectTransform(_singleRewardContainer,false);
                // Invariant culture keeps the amount text the same in every locale.
                SetText(_manyRewardAmount, data.Count.ToString(CultureInfo.InvariantCulture));
                SetText(_manyRewardLabel, data.Name);
                SetImage(_manyReardIcon, data.Icon);
            }
            else if (data.Type == TypeReward.Emblem)
            {
                SetActiveRectTransform(_manyRewardContainer, false);
                SetActiveRectTransform(_singleRewardContainer, true);
                SetText(_singleRewardAmount, data.Count.ToString(CultureInfo.InvariantCulture));
                SetText(_singleRewardLabel, data.Name);
                SetImage(_singleRewardIcon, data.Icon);
            }
        }

        /// <summary>
        /// Mirrors SetDefaultReward with the premium references.
        /// </summary>
        private void SetPremiumReward(DailyVisualData data)
        {
            if (data.Type == TypeReward.Money)
            {
                SetActiveRectTransform(_manyRewardContainerPrem, true);
                SetActiveRectTransform(_singleRewardContainerPrem, false);
                SetText(_manyRewardAmountPrem, data.Count.ToString(CultureInfo.InvariantCulture));
                SetText(_manyRewardLabelPrem, data.Name);
                SetImage(_manyReardIconPrem, data.Icon);
            }
            else if (data.Type == TypeReward.Emblem)
            {
                SetActiveRectTransform(_manyRewardContainerPrem, false);
                SetActiveRectTransform(_singleRewardContainerPrem, true);
                SetText(_singleRewardAmountPrem, data.Count.ToString(CultureInfo.InvariantCulture));
                SetText(_singleRewardLabelPrem, data.Name);
                SetImage(_singleRewardIconPrem, data.Icon);
            }
        }     

        private DailyVisualData GetDataDef(ChestsRewardDef chestsRewardDef)
        {
            ContainerHolder.Container.BuildUp(this);
            var data = new DailyVisualData();
            // Maps the reward's ItemType to display data. The three currency types take the Money
            // layout; every other type, unknown ones included, takes the Emblem layout. Soft and
            // hard currency icons are looked up by the reward's ItemId, while the other types use
            // a fixed generic sprite.
            switch (chestsRewardDef.ItemType)
            {
                case "soft_currency":
                    data.Icon = _spritesDatabase.GetSprite(chestsRewardDef.ItemId);
                    data.Name = _localizationData.Get("Gold");
                    data.Count = chestsRewardDef.Amount;
                    data.Type = TypeReward.Money;
                    break;
                case "hard_currency":
                    data.Icon = _spritesDatabase.GetSprite(chestsRewardDef.ItemId);
                    data.Name = _localizationData.Get("Crystal Packs");
                    data.Count = chestsRewardDef.Amount;
                    data.Type = TypeReward.Money;
                    break;
                case "key_currency":
                    data.Icon = _spritesDatabase.GetSprite("key_random");
                    data.Name = _localizationData.Get("Keys Packs");
                    data.Count = chestsRewardDef.Amount;
                    data.Type = TypeReward.Money;
                    break;
                case "bp":
                    data.Icon = _spritesDatabase.GetSprite("bp_random");
                    data.Name = _localizationData.Get("bp_random");
                    data.Count = chestsRewardDef.Amount;
                    data.Type = TypeReward.Emblem;
                    break;
                case "module":
                    data.Icon = _spritesDatabase.GetSprite("module_random");
                    data.Name = _localizationData.Get("module_random");
                    data.Count = chestsRewardDef.Amount;
                    data.Type = TypeReward.Emblem;
                    break;
                case "torpedo":
                    data.Icon = _spritesDatabase.GetSprite("torpedo_random");
                    data.Name = _localizationData.Get("torpedo_random");
                    data.Count = chestsRewardDef.Amount;
                    data.Type = TypeReward.Emblem;
                    break;
                case "emblem":
                    data.Icon = _spritesDatabase.GetSprite("emblem_random");
                    data.Name = _localizationData.Get("emblem_random");
                    data.Count = chestsRewardDef.Amount;
                    data.Type = TypeReward.Emblem;
                    break;
                case "submarine":
                    // A submarine reward is named by localizing its ItemId, while its icon stays
                    // generic.
                    data.Icon = _spritesDatabase.GetSprite("boat_random");
                    data.Name = _localizationData.Get(chestsRewardDef.ItemId);
                    data.Count = chestsRewardDef.Amount;
                    data.Type = TypeReward.Emblem;
                    break;
                default:
                    // Unknown types get no icon and a generic localized name but keep their
                    // amount.
                    data.Icon = null;
                    data.Name = _localizationData.Get("DefaultRewardName");
                    data.Count = chestsRewardDef.Amount;
                    data.Type = TypeReward.Emblem;
                    break;
            }

            return data;
        }

        /// <summary>
        /// Like the helpers below, this one ignores a null target, so missing prefab references are
        /// skipped.
        /// </summary>
        private void SetText(TextMeshProUGUI text, string s)
        {
            if (text != null)
            {
                text.text = s;
            }
        }

        private void SetImage(Image image, Sprite icon)
        {
            if (image != null)
            {
                image.sprite = icon;
            }
        }

        private void SetActiveRectTransform(RectTransform rectTransform,bool active)
        {
            if (rectTransform != null)
            {
                rectTransform.gameObject.SetActiveFast(active);
            }
        }

        private void SetActiveImage(Image image, bool active)
        {
            if (image != null)
            {
                image.gameObject.SetActiveFast(active);
            }
        }

        private void SetColorGaradient(UIGradient gradient, Color top, Color bottom)
        {
            if (gradient != null)
            {
                gradient.color1 = top;
                gradient.color2 = bottom;
            }
        }

        private void SetColorText(TextMeshProUGUI text, Color color)
        {
            if (text != null)
            {
                text.color = color;
            }
        }

        /// <summary>
        /// A struct, so GetDataDef returns a copy and each setter reads its own value.
        /// </summary>
        private struct DailyVisualData
        {
            public Sprite Icon { get; set; }
            public string Name { get; set; }
            public int Count { get; set; }
            public TypeReward Type { get; set; }
        }
    }
}
