/*
 * Shows the outcome of one blueprint upgrade roll for the active submarine. SetData receives the
 * result, looks up the upgrade and refund price definitions, and fills the property, chance rings
 * and status icon. It also picks what the OK button will do. On the first call after the panel was
 * closed it plays a spin view: buttons hidden, ring animator running and sounds playing, until a
 * coroutine switches to the result view when the animator's current state ends. Later calls go
 * straight to the result view. Money changes re-pick the OK action and rewrite the description,
 * because a failed roll offers a paid blueprint refund only when funds suffice.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using DraviBex.Utils;
using Submarines;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityDI;
using VelbedexGames.Audio;
using VelbedexGames.Localization;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiUpgradeChancePanel : MonoBehaviour
    {
        /// <summary>
        /// Formatted with the submarine tier to build the PriceDefDict key whose per-blueprint
        /// amount is multiplied by needBlueprints.
        /// </summary>
        private const string REFUND_ID_TEMPLATE = "blueprint_refund_{0}";
        [Dependency]
        private Gui _gui;
        [Dependency]
        private DraviBex.SharedLogic.PseudoDefinitions definitions;
        [Dependency]
        private DraviBex.SharedLogic.Definitions _definitions;
        [Dependency]
        private MoneyModule _moneyModule;
        [Dependency]
        private SubmarinesModule _submarinesModule;
        [Dependency]
        private SubmarineUpgradesModule _submarineUpgradesModule;
        [Dependency]
        private DraviBex.Localization.ILocalization _localization;
        [SerializeField]
        private RectTransform _content;
        [SerializeField]
        private ShaderValueInterpolator _interpolator;
        [SerializeField]
        private Animator _animatorRing;
        [SerializeField]
        private Button _okButton;
        [SerializeField]
        private Button _cancelButton;
        [SerializeField]
        private TextMeshProUGUI _okButtonLabel;
        [SerializeField]
        private TextMeshProUGUI _cancelButtonLabel;
        [SerializeField]
        private TextMeshProUGUI _progressText;
        [SerializeField]
        private TextMeshProUGUI _descriptionText;
        [SerializeField]
        private TextMeshProUGUI _chanceValue;
        [SerializeField]
        private TextMeshProUGUI _chanceLabel;
        [SerializeField]
        private TextMeshProUGUI _propertyValue;
        [SerializeField]
        private TextMeshProUGUI _propertyLabel;
        [SerializeField]
        private Image _bigRingFill;
        [SerializeField]
        private Image _bigRingFillNext;
        [SerializeField]
        private Image _smallRingFill;
        [SerializeField]
        private Image _smallRingFillNext;
        [SerializeField]
        private Image _statusImage;
        [SerializeField]
        private Image _statusRing;
        [SerializeField]
        private Image _propertyIcon;
        [SerializeField]
        private Sprite _successSprite;
        [SerializeField]
        private Sprite _failSprite;
        [SerializeField]
        private Color _successColor;
        [SerializeField]
        private Color _failColor;
        [SerializeField]
        private List<UpgradeViewData> _propertyData = new List<UpgradeViewData>();
        private bool _isSuccess;
        /// <summary>
        /// Starts true; SetViewBeforeAnim sets it false and only the hide tween's callback sets it
        /// back, so SetData plays the spin only for the first result after a close.
        /// </summary>
        private bool isClose = true;
        private S.SubmarineBlueprintType _type;
        private S.SubmarineItem _submarineItem;
        private SubmarineUpgradesDef _upgradeDef;
        private SubmarineDef _submarineDef;
        /// <summary>
        /// Built fresh in SetData rather than taken from definitions, since its amount depends on
        /// needBlueprints.
        /// </summary>
        private PriceDef _priceDef;
        private float _upgradeChanceAdd;
        private float chanceUpgrade;
        private int _level;
        private int needBlueprints;
        /// <summary>
        /// Run by the OK button; SetData and OnMoneyChanged reassign it from the roll result and
        /// the current balance.
        /// </summary>
        private Action _onPressA;
        /// <summary>
        /// Run by the cancel button; SetData always points it at HideAnim.
        /// </summary>
        private Action _onPressB;

        /// <summary>
        /// Raised with this panel once the hide tween completes, whichever button closed it.
        /// </summary>
        public event Action<UiUpgradeChancePanel> OnHide;

        [Serializable]
        private partial class UpgradeViewData
        {
            /// <summary>
            /// SetPropertyInfo takes the first entry whose type equals the shown blueprint type.
            /// </summary>
            public S.SubmarineBlueprintType type;
            public Sprite icon;
            /// <summary>
            /// Localization key for the property label text.
            /// </summary>
            public string keyName;


        }

        private void Awake()
        {
            // Injects the [Dependency] fields, so _moneyModule is set before the subscription
            // below.
            ContainerHolder.Container.BuildUp(this);
            // The subscription lasts for the component's lifetime and is removed in OnDestroy.
            _moneyModule.OnChangeAmount.Subscribe(OnMoneyChanged);
        }
        private void OnEnable()
        {
            // When the panel is enabled again while a result is still open, the main screen
            // overlay is hidden again; the overlay is matched by object name before the cast.
            if (!isClose && _gui.TopOverlay.name == "UiMainScreenController")
            {
                (_gui.TopOverlay as UiMainScreenController).SetActive(false);

            }
        }
        private void OnDestroy()
        {

            _moneyModule.OnChangeAmount.Unsubscribe(OnMoneyChanged);
            // Stops a pending spin wait or delayed result sound so neither runs after destruction.
            StopAllCoroutines();
        }
        private void OnMoneyChanged(S.MoneyType moneyType, int amount)
        {
            // Same three-way choice as in SetData, repeated because a balance change can move a
            // failed roll between the refund offer and the shop redirect.
            if (_isSuccess)
            {
                _onPressA = () => ActionSuccess(_submarineItem, _level);
            }
            else if (_moneyModule.EnoughMoney(_priceDef.CurrencyType, _priceDef.CurrencyAmount))
            {
                _onPressA = () => ActionFailHasMoney();
            }
            else
            { _onPressA = ActionFailNoMoney; }
            // Mid-spin the buttons stay hidden; the result view sets them.
            if (!_animatorRing.enabled)
            {
                SetButton(_isSuccess);
            }
            // The fail text differs by affordability, so it is rebuilt on every balance change.
            SetDescription();
        }
        /// <summary>
        /// isSuccess picks the success or fail views. chance is a fraction shown as a percent, and
        /// addBlueprint is added to the level's blueprint price.
        /// </summary>
        public void SetData(S.SubmarineBlueprintType type, float deltaChance, bool isSuccess, SubmarineStats stats,
            float propertyValue, float chance, int addBlueprint)
        {
            _isSuccess = isSuccess;
            _type = type;
            _upgradeChanceAdd = deltaChance;
            chanceUpgrade = chance;
            // Repeated here because Unity runs Awake only once the object is active, and SetData
            // may be called before that.
            ContainerHolder.Container.BuildUp(this);
            if (_gui.TopOverlay.name == "UiMainScreenController")
            {
                (_gui.TopOverlay as UiMainScreenController).SetActive(false);

            }
            // A zero-duration tween snaps the content back to y = 0, undoing the 800 offset left
            // by an earlier PlayHideAnim.
            _content.transform.DOLocalMoveY(0, 0);
            if (_interpolator != null)
            {
                _interpolator.DoAnimations();
            }
            _submarineItem = _submarinesModule.GetActiveSubmarine();
            _level = _submarineUpgradesModule.GetSubmarineUpgradeLevel(_type, _submarineItem);
            // After a success the stored level already includes the new upgrade, so one is
            // subtracted. For example, a stored level 4 after a success gives _level 3 and def key
            // "4", the same key a failure at stored level 3 uses.
            _level = _isSuccess ? _level - 1 : _level;
            _upgradeDef = _definitions.SubmarineUpgradesDefDict[(_level + 1).ToString()];
            // For example, a PriceBlueprints of 5 with addBlueprint 2 gives 7 blueprints.
            needBlueprints = _upgradeDef.PriceBlueprints + addBlueprint;
            _submarineDef = _definitions.SubmarineDefDict[_submarineItem.ItemId];
            // For example, tier 2 yields the key "blueprint_refund_2"; with 10 per blueprint and 7
            // blueprints the refund costs 70.
            string idBlueprintCurrency = string.Format(REFUND_ID_TEMPLATE, _submarineDef.Tier);
            _priceDef = new PriceDef();
            _priceDef.CurrencyAmount = _definitions.PriceDefDict[idBlueprintCurrency].CurrencyAmount * needBlueprints;
            _priceDef.CurrencyType = _definitions.PriceDefDict[idBlueprintCurrency].CurrencyType;
            // Must follow the lookups above, since property and ring setup read _submarineItem and
            // _upgradeDef.
            SetPropertyInfo(stats, propertyValue);
            SetChanceRing();
            if (_isSuccess)
            {
                _onPressA = () => ActionSuccess(_submarineItem, _level);
            }
            else if (_moneyModule.EnoughMoney(_priceDef.CurrencyType, _priceDef.CurrencyAmount))
            {
                _onPressA = () => ActionFailHasMoney();
            }
            else
            {
                _onPressA = ActionFailNoMoney;
            }
            _onPressB = HideAnim;
            SetStatus();
            SetDescription();
            // A SetData arriving while the panel is already open skips the spin and shows the
            // result at once.
            if (isClose)
            {
                SetViewBeforeAnim();
            }
            else
            {
                SetViewAfterAnim();
            }

        }
        private void SetViewBeforeAnim()
        {

            // Marked open before the spin so a repeated SetData during it takes the
            // SetViewAfterAnim branch.
            isClose = false;
            _cancelButton.gameObject.SetActive(false);
            _okButton.gameObject.SetActive(false);
            _progressText.gameObject.SetActive(true);
            _descriptionText.gameObject.SetActive(false);
            // OnMoneyChanged reads this flag to keep the buttons hidden while the ring spins.
            _animatorRing.enabled = true;
            // During the spin only the current chance label shows and the next-chance rings stay
            // hidden.
            SetChanceView(true);
            // Coroutines cannot start on an inactive object, so when hidden the sound is skipped and
            // the result view is shown at once.
            if (gameObject.activeInHierarchy)
            {
                MasterAudio.PlaySound("upgrade_spin");

                // Both coroutines run side by side. SetViewAfterAnim calls StopAllCoroutines, so
                // when the state is shorter than 3 seconds the delayed result sound is cancelled.
                StartCoroutine(PlaySound());
                StartCoroutine(WaitAnimaton());
            }
            else
            {
                SetViewAfterAnim();
            }
        }
        private void SetViewAfterAnim()
        {
            // Also cancels the spin wait when SetData calls this directly.
            StopAllCoroutines();
            SetButton(_isSuccess);
            _progressText.gameObject.SetActive(false);
            _descriptionText.gameObject.SetActive(true);
            _animatorRing.enabled = false;
            // The parent must carry a UiWorkshopMenuController; it receives the shown blueprint
            // type after each result.
            transform.parent.GetComponent<UiWorkshopMenuController>().UpgradeInfo(_type);
            // Only a failed roll switches to the next-attempt label and next rings; a success
            // keeps the spin-time chance view.
            if (!_isSuccess)
            {
                SetChanceView(false);
            }
        }
        private IEnumerator PlaySound()
        {
            yield return new WaitForSeconds(3);
            MasterAudio.PlaySound(_isSuccess ? "upgrade_success" : "upgrade_failure");
        }
        private void SetChanceView(bool isStart)
        {
            // The fraction becomes a whole percent: 0.456 rounds to 46, while 1.0 gives 100 and is
            // clamped to 99.
            int chance = Mathf.Clamp(Mathf.RoundToInt(chanceUpgrade * 100f), 0, 99);
            SetText(_chanceValue, "<b><color=#A4C81BFF>" + chance + "</color></b>%");
            // For example, a FailChanceMod of 0.05 becomes 5 in the next-upgrade label.
            int chanceMod = Mathf.RoundToInt(_upgradeDef.FailChanceMod * 100f);
            string label = isStart ? _localization.Get("ChanceUpgradeLabel") : string.Format(_localization.Get("ChanceNextUpgradeLabel"), chanceMod);
            SetText(_chanceLabel, label);
            _bigRingFillNext.gameObject.SetActive(!isStart);
            _smallRingFillNext.gameObject.SetActive(!isStart);
        }
        private IEnumerator WaitAnimaton()
        {
            // Uses the length of layer 0's current state as read when the coroutine starts.
            AnimatorStateInfo stateInfo = _animatorRing.GetCurrentAnimatorStateInfo(0);
            yield return new WaitForSeconds(stateInfo.length);
            SetViewAfterAnim();
        }
        private void SetChanceRing()
        {
            int chance = Mathf.Clamp(Mathf.RoundToInt(chanceUpgrade * 100f), 0, 99);
            // The next chance adds the fail modifier without clamping: chance 40 with
            // FailChanceMod 0.1 gives 50.
            int chanceNext = chance + Mathf.RoundToInt(_upgradeDef.FailChanceMod * 100f);
            SetFillRing(_bigRingFill, _bigRingFillNext, chance, chanceNext, _isSuccess);
            SetFillRing(_smallRingFill, _smallRingFillNext, chance, chanceNext, _isSuccess);
        }
        private void SetPropertyInfo(SubmarineStats stats, float propertyValue)
        {

            // Index 0 is used for main weapon damage and index 1 for second weapon damage.
            string[] weaponId = definitions.GetShipDef(_submarineItem.ItemId).TurretWeaponIds;
            if (_type == S.SubmarineBlueprintType.MainWeaponDamage)
            {
                // For weapon damage the incoming multiplier becomes a firepower amount; firepower
                // 200 times 0.05 shows as "+ 10". Other types show propertyValue as given.
                propertyValue = Utilities.CalculateShipFirepowerForItem(weaponId[0]) * propertyValue;
            }
            if (_type == S.SubmarineBlueprintType.SecondWeaponDamage)
            {
                propertyValue = Utilities.CalculateShipFirepowerForItem(weaponId[1]) * propertyValue;
            }



            SetText(_propertyValue, "+ " + Mathf.RoundToInt(propertyValue));
            // If no entry matches, the icon and label keep whatever they showed before.
            UpgradeViewData data = _propertyData.Find(s => s.type == _type);

            if (data != null)
            {
                SetPropertyView(data);
            }
        }
        private void SetDescription()
        {
            // Level of the active submarine, shown as the old (level - 1) and new value in the
            // success text.
            var level = _submarineUpgradesModule.SubmarineLevel(_submarinesModule.ActiveSubmarineIndex);
            string description = "";
            if (_isSuccess)
            {
                // Arguments are the localized enum name, the current upgrade level (which already
                // includes the success), and the previous and current submarine level.
                description = string.Format(_localization.Get("UpgradeSuccessDescription"),
                    _localization.Get(_type.ToString()),
                    _submarineUpgradesModule.GetSubmarineUpgradeLevel(_type, _submarineItem),
                    level - 1,
                    level);
            }
            else if (_moneyModule.EnoughMoney(_priceDef.CurrencyType, _priceDef.CurrencyAmount))
            {
                // Arguments are the blueprint count, the refund cost and the localized currency
                // name.
                description = string.Format(_localization.Get("UpgradeFailDescription"), needBlueprints, _priceDef.CurrencyAmount, _localization.Get(_priceDef.CurrencyType.ToString()));
            }
            else
            {
                description = string.Format(_localization.Get("UpgradeFailNoMoneyDescription"), needBlueprints, _priceDef.CurrencyAmount, _localization.Get(_priceDef.CurrencyType.ToString()));
            }
            SetText(_descriptionText, description);
        }
        private void ActionSuccess(S.SubmarineItem item, int level)
        {
            HideAnim();
        }
        private void ActionFailHasMoney()
        {
            // Sends the refund with currency, amount, type, tier and blueprint count; the panel
            // starts closing right after issuing it.
            SharedLogicCommand.SubmarineUpgradesModule.TryRefundBlueprints(_priceDef.CurrencyType, _priceDef.CurrencyAmount, _type, _submarineDef.Tier, needBlueprints);
            HideAnim();
        }
        private void ActionFailNoMoney()
        {
            // This path runs no HideAnim and leaves the panel open, so the main overlay is
            // restored here before the shop opens.
            if (_gui.TopOverlay.name == "UiMainScreenController")
            {
                (_gui.TopOverlay as UiMainScreenController).SetActive(true);

            }
            UiPremiumShopMenu premShop = _gui.Show<UiPremiumShopMenu>(GuiScreenType.Screen, false);
            // The HardMoney tab is selected at the end of the frame rather than immediately after
            // Show.
            CoroutineUtil.WaitForEndFrame(premShop, () => premShop.SelectTab("HardMoney", false));
        }
        private void SetButton(bool isSuccess)
        {
            // Three states: success, refund affordable, and not affordable. On success the cancel
            // button is hidden, so its label is left empty.
            string okLabel = isSuccess ?
                _localization.Get("UpgradeButtonOkSuccess") :
                _moneyModule.EnoughMoney(_priceDef.CurrencyType, _priceDef.CurrencyAmount) ?
                _localization.Get("UpgradeButtonOkFail") :
                _localization.Get("UpgradeButtonOkFailNoMoney");
            string cancelLabel = isSuccess ? "" :
                _moneyModule.EnoughMoney(_priceDef.CurrencyType, _priceDef.CurrencyAmount) ?
                _localization.Get("UpgradeButtonCancelFail") :
                _localization.Get("UpgradeButtonCancelFailNoMoney");
            SetText(_okButtonLabel, okLabel);
            SetText(_cancelButtonLabel, cancelLabel);
            _okButton.gameObject.SetActive(true);
            _cancelButton.gameObject.SetActive(!isSuccess);
        }
        /// <summary>
        /// value is a percent. The whole image is rotated to a random marker angle: inside the
        /// filled arc on success, outside it on failure, with 10% of the arc kept clear at each
        /// edge. For example, 40 gives a 144° arc and a 14.4° margin, so a success angle falls in
        /// 14.4–129.6 and a failure angle in 158.4–345.6.
        /// </summary>
        private void SetFillRing(Image image, Image imageNext, float value, float valueNext, bool isSuccess)
        {
            if (image == null)
                return;
            image.fillAmount = value / 100;
            float arcAngle = 360 * value / 100;
            float margin = arcAngle * 0.1f;
            float markerAngle = isSuccess ? UnityEngine.Random.Range(0 + margin, arcAngle - margin)
                : UnityEngine.Random.Range(arcAngle + margin, 360 - margin);
            Quaternion q = Quaternion.Euler(0, 0, markerAngle);
            image.transform.rotation = q;
            if (imageNext == null)
            {
                return;
            }
            imageNext.fillAmount = valueNext / 100;
            // The next ring shares the marker rotation so both arcs start at the same angle.
            imageNext.transform.rotation = q;
            // Kept hidden here; SetChanceView(false) reveals it after a failed spin.
            imageNext.gameObject.SetActive(false);
        }
        private void SetStatus()
        {
            Sprite sprite = _isSuccess ? _successSprite : _failSprite;
            Color color = _isSuccess ? _successColor : _failColor;
            SetIcon(_statusImage, sprite);
            SetColorIcon(_statusImage, color);
            SetColorIcon(_statusRing, color);
        }
        private void SetPropertyView(UpgradeViewData viewData)
        {
            SetIcon(_propertyIcon, viewData.icon);
            SetText(_propertyLabel, _localization.Get(viewData.keyName));

        }
        /// <summary>
        /// Does nothing until SetData has assigned an action.
        /// </summary>
        public void OnPressA()
        {
            if (_onPressA != null)
            {
                _onPressA();
            }
        }
        public void OnPressB()
        {
            if (_onPressB != null)
            {
                _onPressB();
            }
        }
        private void HideAnim()
        {
            PlayHideAnim(() =>
            {
                // Reset only after the slide-out, so the next SetData plays the spin again.
                isClose = true;
                if (_gui.TopOverlay.name == "UiMainScreenController")
                {
                    (_gui.TopOverlay as UiMainScreenController).SetActive(true);

                }
                OnClose();
            });
        }
        private void OnClose()
        {
            if (OnHide != null)
            {
                OnHide(this);
            }
        }
        public void PlayHideAnim(Action callback)
        {
            // Slides the content 800 units up over 0.2 s; SetData's zero-duration move restores
            // it.
            _content.transform.DOLocalMoveY(800, 0.2f).OnComplete(() =>
            {
                callback();
            });
        }
        /// <summary>
        /// These setters skip unassigned references, so inspector fields may be left empty.
        /// </summary>
        private void SetIcon(Image image, Sprite icon)
        {
            if (image != null)
            {
                image.sprite = icon;
            }
        }
        private void SetText(TextMeshProUGUI text, string name)
        {
            if (text != null)
            {
                text.text = name;
            }
        }
        private void SetColorIcon(Image image, Color color)
        {
            if (image != null)
            {
                image.color = color;
            }
        }
        private void SetColorText(TextMeshProUGUI text, Color color)
        {
            if (text != null)
            {
                text.color = color;
            }
        }
    }
}
