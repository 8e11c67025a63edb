/*
 * Drives the upgrade button for one upgrade type of the active submarine. It prices the next
 * upgrade level in money and blueprints, shows both prices, and colours the button and price texts
 * by whether the player can pay. SelectUpgrade stores the type and recomputes everything in
 * UpdateInfo. Money changes and blueprint arrivals re-run only the affordability check, which uses
 * the prices UpdateInfo cached. When the type is already at max level, the object is deactivated
 * and the faction icon is set instead of prices. The two subscriptions made in Awake are dropped
 * in OnDestroy.
 */
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using S;
using System.ComponentModel;

namespace Submarines
{
    public partial class UiUpgradeButton : MonoBehaviour
    {
        [UnityDI.Dependency]
        private BlueprintModule _blueprintModule;
        [UnityDI.Dependency]
        private MoneyModule _moneyModule;
        [UnityDI.Dependency]
        private SubmarinesModule _submarinesModule;
        [UnityDI.Dependency]
        private SubmarineUpgradesModule _submarineUpgradesModule;
        [UnityDI.Dependency]
        private DraviBex.SharedLogic.Definitions _definitions;
        [UnityDI.Dependency]
        private SpritesDatabase _spritesDatabase;
        [SerializeField]
        private UIColorButton _button;
        [SerializeField]
        private GameObject _priceContainer;
        [SerializeField]
        private GameObject _blueprintPrice;
        [SerializeField]
        private GameObject _lineImage;
        [SerializeField]
        private Image _factionIcon;
        [SerializeField]
        private Image _tierImage;
        [SerializeField]
        private Image _blueprintFrameIcon;
        [SerializeField]
        private Image _blueprintPriceIcon;
        [SerializeField]
        private UIPriceItem _moneyPriceItem;
        [SerializeField]
        private TextMeshProUGUI _blueprintPriceText;
        [SerializeField]
        private TextMeshProUGUI _moneyPriceText;
        [SerializeField]
        private ShaderValueInterpolator _interpolator;
        /// <summary>
        /// Searched by faction; a faction with no entry leaves the faction icon with no sprite.
        /// </summary>
        [SerializeField]
        private System.Collections.Generic.List<SubmarineFactionSprites> fractionIconSprites = new System.Collections.Generic.List<SubmarineFactionSprites>();
        [SerializeField]
        private System.Collections.Generic.List<UpgradIconType> iconsType = new System.Collections.Generic.List<UpgradIconType>();
        /// <summary>
        /// Indexed by tier minus one, so entry 0 colours tier 1.
        /// </summary>
        [SerializeField]
        private System.Collections.Generic.List<Color> _tierColor = new System.Collections.Generic.List<Color>();
        /// <summary>
        /// haveColor marks a price the player can pay and notHaveColor one they cannot.
        /// </summary>
        [SerializeField]
        private Color haveColor;
        [SerializeField]
        private Color notHaveColor;
        private SubmarineBlueprintType _selectedType;
        /// <summary>
        /// Stays null until UpdateInfo gets past the max-level check, and CheckMoneyEnough does
        /// nothing before then.
        /// </summary>
        private SubmarineDef _submarineDef;

        [System.Serializable]
        class UpgradIconType
        {
            public SubmarineBlueprintType type;
            public Sprite icon;
        }

        /// <summary>
        /// Blueprints needed for the next level: the level's base blueprint price plus the extra
        /// amount passed to SelectUpgrade.
        /// </summary>
        public int NeedBlueprints { get; private set;  }
        public int MoneyPirce { get; private set; }

        void Awake()
        {
            UnityDI.ContainerHolder.Container.BuildUp(this);

            _blueprintModule.OnBlueprintAdded.Subscribe(OnBlueprintAdded);
            _moneyModule.OnChangeAmount.Subscribe(OnMoneyChanged);
            if (_tierImage != null)
            {
                // Hidden until SetTierBlueprint shows it alongside a price.
                _tierImage.gameObject.SetActive(false);
            }
        }

        void OnMoneyChanged(MoneyType moneyType, int amount)
        {
            CheckMoneyEnough();
        }

        void OnBlueprintAdded(SubmarineBlueprintType type, int amount)
        {
            CheckMoneyEnough();
        }

        /// <summary>
        /// blueprint adds extra blueprints on top of the level's base blueprint price.
        /// </summary>
        public void SelectUpgrade(SubmarineBlueprintType type, int blueprint = 0)
        {
            _selectedType = type;
            UpdateInfo(blueprint);
        }

        void SetViewUpgradeButton(bool active, SubmarineDef submarineDef)
        {
            // Deactivates the whole GameObject when the upgrade is maxed, together with the price
            // objects below.
            this.gameObject.SetActive(active);

            if (active == true)
            {
                _button.Enable();
            }else
            {
                _button.Disable();
            }

            _priceContainer.SetActive(active);
            _blueprintPrice.SetActive(active);
            // The faction icon is the inverse of the prices and is shown only when no upgrade
            // level remains.
            _factionIcon.gameObject.SetActive(!active);

            if(!active)
            {
                SetIconFactionImage(submarineDef.Faction);
            }
            
        }

        private void SetIconFactionImage( SubmarineFaction faction )
        {
            if(_factionIcon == null)
            {
                return;
            }
            Sprite factionSprite = null;
            if ( fractionIconSprites.Count > 0 )
            {
                SubmarineFactionSprites factionSprites = fractionIconSprites.Find( f => f.faction == faction );
                if ( factionSprites != null )
                {
                    factionSprite = factionSprites.GetSprite( faction );
                }
                
            }

            _factionIcon.sprite = factionSprite;
        }

        private void UpdateInfo(int blueprint = 0)
        {
            SubmarineItem activeSubmarine = _submarinesModule.GetActiveSubmarine();
            SubmarineDef activeSubmarineDef = _definitions.SubmarineDefDict[activeSubmarine.ItemId];
            
            // active means the selected type is not yet at max level; at max level the method
            // stops here, before any price work.
            SetViewUpgradeButton( !_submarineUpgradesModule.HasUpgradeMaxLevel( _selectedType, activeSubmarine ), activeSubmarineDef );
            if ( _submarineUpgradesModule.HasUpgradeMaxLevel( _selectedType, activeSubmarine ) )
                return;

            _submarineDef = _definitions.SubmarineDefDict[activeSubmarine.ItemId];

            PriceDef submarinePrice = _definitions.PriceDefDict[_submarineDef.PriceId];
            int fullPrice = _moneyModule.GetIngamePrice(submarinePrice);
            // The next level is the current upgrade level plus one, and its number as a string
            // keys the upgrade definition, e.g. level 2 reads entry "2".
            int upgradLevel = _submarineUpgradesModule.GetSubmarineUpgradeLevel(_selectedType, activeSubmarine) + 1;
            SubmarineUpgradesDef upgradesDef = _definitions.SubmarineUpgradesDefDict[upgradLevel.ToString()];

            // The money price scales the submarine's own in-game price: a full price of 1000 with
            // PriceSoft 0.3 gives 300.
            MoneyPirce = Mathf.RoundToInt(fullPrice * upgradesDef.PriceSoft);
            PriceDef moneyPrice = new PriceDef();
            moneyPrice.CurrencyType = MoneyType.Money;
            moneyPrice.CurrencyAmount = MoneyPirce;

            NeedBlueprints = upgradesDef.PriceBlueprints;
            NeedBlueprints += blueprint;

            _moneyPriceItem.SetDef(moneyPrice);
            SetBlueprintPrice(_submarineDef.Tier, NeedBlueprints, _selectedType);

            // Runs after the prices are stored because it compares against MoneyPirce and
            // NeedBlueprints.
            CheckMoneyEnough();
            Anim();

        }

        /// <summary>
        /// Needs _submarineDef set by UpdateInfo first; events that arrive before any selection
        /// are ignored.
        /// </summary>
        void CheckMoneyEnough()
        {
            if (_submarineDef == null)
            {
                return;
            }
            bool enoughMoney = _moneyModule.EnoughMoney(MoneyType.Money, MoneyPirce);
            // Blueprints are checked for the selected type at the submarine's own tier.
            bool enoughSubmarine = _blueprintModule.SubmarineEnough(_selectedType, _submarineDef.Tier, NeedBlueprints);
            
            SetColorText(_blueprintPriceText, !enoughSubmarine);
            SetColorText(_moneyPriceText, !enoughMoney);

            // Red when either money or blueprints fall short, and green only when both suffice.
            SetButtonColor( !(enoughMoney && enoughSubmarine) );
        }

        protected void Anim()
        {
            // Checks the button's own object, which is off while the upgrade is maxed.
            if (_interpolator != null && this.gameObject.activeSelf)
            {
                _interpolator.DoAnimations();
            }
        }

        private void OnDestroy()
        {
            _blueprintModule.OnBlueprintAdded.Unsubscribe(OnBlueprintAdded);
            _moneyModule.OnChangeAmount.Unsubscribe(OnMoneyChanged);
        }
        private void SetActivPrice( bool active )
        {
            if (_priceContainer != null)
            {
                _priceContainer.SetActive(active);
            }
        }
        private void SetBlueprintPrice(int tier, int price, SubmarineBlueprintType type )
        {
            // The blueprint price and its divider line are hidden when no blueprints are needed,
            // but the tier and text are still updated.
            SetActiveBlueprint(price > 0);
            SetTierBlueprint(tier);
            SetPriceBlueprintText(price);

            UpgradIconType upgradeIconType = iconsType.Find( x => x.type == type );
            if(upgradeIconType != null)
            {
                SetIconBlueprint(upgradeIconType.icon);
            }
        }

        public void SetTierBlueprint(int count)
        {
            if(_tierImage == null)
            {
                return;
            }

            _tierImage.gameObject.SetActive(true);

            // Uses the same "rar_" plus tier sprite key as the blueprint tiles.
            _tierImage.sprite = _spritesDatabase.GetSprite("rar_" + count);

            // Colours apply only when the list holds at least count entries; count 2 reads index
            // 1.
            if ( _blueprintFrameIcon != null && _tierColor.Count >= count)
            {
                _blueprintFrameIcon.color = _tierColor[count-1];
                _tierImage.color = _tierColor[count - 1];
            }
        }

        private void SetPriceBlueprintText(int price)
        {
            if(_blueprintPriceText != null)
            {
                _blueprintPriceText.text = price.ToString();
            }
        }

        private void SetIconBlueprint(Sprite icon)
        {
            if (_blueprintPriceIcon != null)
            {
                _blueprintPriceIcon.sprite = icon;
            }
        }

        private void SetActiveBlueprint(bool active)
        {
            if(_blueprintPrice != null)
            {
                _blueprintPrice.SetActive(active);
            }
            if (_lineImage != null)
            {
                _lineImage.SetActive(active);
            }
        }

        private void SetButtonColor(bool isLock)
        {
            if (isLock)
            {
                _button.ColorButton = ButtonColor.Red;
            }

            if (!isLock)
            {
                _button.ColorButton = ButtonColor.Green;
            }
        }

        private void SetColorText(TextMeshProUGUI text, bool isLock)
        {
            if (text == null)
            {
                return;
            }

            Color color = isLock ? notHaveColor : haveColor;
            text.color = color;
        }
    }
}
