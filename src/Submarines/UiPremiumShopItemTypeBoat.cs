/*
 * Shows a submarine sold in the premium shop. After the base setup, it looks up the submarine
 * definition by the shop item's Name and fills in health, speed, firepower and the localized ship
 * name. It also sets the country flag, a full-size icon and faction flag and icon sprites chosen
 * from inspector lists. Buying proceeds only when a submarine slot is free or can be bought;
 * otherwise an all-slots-taken dialog appears. The confirmation dialog localizes the item name
 * under the "Ships/" prefix.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityDI;
using DraviBex.SharedLogic;
using DraviBex.UI;
using DraviBex.SharedLogicClient;
using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using DraviBex.PremiumShop;
using DraviBex.SharedLogic.Defs;

namespace Submarines
{
    public class UiPremiumShopItemTypeBoat : UiPremiumShopItemType
    {
        [Header("Boat Info")]
        [SerializeField] private Image _boatFlag;
        [SerializeField] private Image _boatFractionIcon;
        [SerializeField] private Image _boatFractionFlag;
        [SerializeField] private TextMeshProUGUI _healthText;
        [SerializeField] private TextMeshProUGUI _DPSText;
        [SerializeField] private TextMeshProUGUI _speedText;

        [SerializeField] protected List<SubmarineFactionSprites> factionFlagSprites = new List<SubmarineFactionSprites>();
        [SerializeField] protected List<SubmarineFactionSprites> factionIconSprites = new List<SubmarineFactionSprites>();

        [Dependency]
        private SpritesDatabase _spritesDatabase;
        [Dependency] protected PseudoDefinitions definitions;

        public override void Init(PremiumShopItemVisualData data)
        {
            base.Init(data);
            // A second BuildUp injects this subclass's own dependencies before _spritesDatabase
            // and definitions are read below.
            ContainerHolder.Container.BuildUp(this);
            // The shop item's Name doubles as the key into SubmarineDefDict.
            SubmarineDef def = _definitions.SubmarineDefDict[data.Def.Name];
            SetBoatInfo(def);
        }

        private void SetBoatInfo(SubmarineDef def)
        {
            // Firepower comes from the first turret weapon id only.
            string[] turretWeaponIds = definitions.GetShipDef(def.Id).TurretWeaponIds;
            SetFlagImage(def.Faction);
            SetIconFactionImage(def.Faction);
            // Health is rounded to a whole number, so 1250.6 shows as 1251. Speed keeps two
            // decimals, so 3.14159 shows as 3.14.
            SetText(_healthText, Mathf.RoundToInt(def.Health).ToString());
            SetText(_speedText, System.Math.Round(def.Speed, 2).ToString());
            SetText(_DPSText, Mathf.RoundToInt(Utilities.CalculateShipFirepowerForItem(turretWeaponIds[0])).ToString());
            // The base name is replaced by the localized ship name, looked up as "Ships/" plus the
            // definition Id.
            SetText(_nameTM, _localization.Get("Ships/" + def.Id));
            if (_boatFlag != null)
                _boatFlag.sprite = _spritesDatabase.GetSprite(def.Country);
            if (_icon != null)
                _icon.sprite = _spritesDatabase.GetSprite(def.Icon + "_full");
        }

        private void SetFlagImage(SubmarineFaction faction)
        {
            if (_boatFractionFlag == null) return;

            Sprite sprite = null;
            if (factionFlagSprites.Count > 0)
            {
                // The first entry whose faction matches is used. With no match, or an empty list,
                // the flag sprite is set to null.
                SubmarineFactionSprites spritesContainer = factionFlagSprites.Find(f => f.faction == faction);

                if (spritesContainer != null)
                    sprite = spritesContainer.GetSprite(faction);
            }

            _boatFractionFlag.sprite = sprite;
        }

        private void SetIconFactionImage(SubmarineFaction faction)
        {
            if (_boatFractionIcon == null) return;

            Sprite sprite = null;
            if (factionIconSprites.Count > 0)
            {
                SubmarineFactionSprites spritesContainer = factionIconSprites.Find(f => f.faction == faction);

                if (spritesContainer != null)
                    sprite = spritesContainer.GetSprite(faction);
            }

            _boatFractionIcon.sprite = sprite;
        }

        protected override MessageBoxDef ShowMessage(PremiumShopItemVisualData item, PriceDef price)
        {
            return new MessageBoxDef
            {
                Caption = _localization.Get("PremiumShopBuy"),
                Description = string.Format(_localization.Get("PremiumShopBuyDescription"), _localization.Get("Ships/" + item.Name), price.CurrencyAmount, _localization.Get(price.CurrencyType.ToString())),
                ButtonALabel = _localization.Get("OK"),
                ButtonAAction = () =>
                {
                    SharedLogicCommand.SubmarinePremiumShopModule.BuyPremiumItemForHard(item.Def.Id);
                },
                ButtonBLabel = _localization.Get("CANCEL"),
                ButtonBAction = () => { }
            };
        }

        protected override void OnClickBuy(PremiumShopItemVisualData item)
        {
            // GetEmptySlot returns -1 when no slot is empty. The purchase continues if either an
            // empty slot exists or a new slot can be bought.
            int emptySlotIndex = _submarinesModule.GetEmptySlot();
            if (_submarinesModule.SlotAvailableToBuy() || emptySlotIndex != -1)
            {
                OnTryBuy(item);
                return;
            }
            // With no room for another submarine, only an informational dialog is shown and no
            // purchase starts.
            MessageBoxScreen.Show(new MessageBoxDef
            {
                Caption = _localization.Get("AllSlot"),
                Description = _localization.Get("AllSlotDescription"),
                ButtonALabel = _localization.Get("OK"),
                ButtonAAction = () => { }
            });
            return;
        }
    }
}
