/*
 * Shows details for the blueprint type picked in the workshop: its level, icon, localized name and
 * property keys, the gain the next upgrade gives, and the chance of success. SelectUpgrade stores
 * the type and rebuilds everything from the active submarine. UpdateChanceText can then be called
 * again with a blueprint count to recompute the chance. At max level the chance field shows the
 * max text and the gain shows +0.
 */
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using System;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiUpgradeInfoPanel : MonoBehaviour
    {
        [Dependency]
        private SubmarinesModule _submarinesModule;
        [Dependency]
        private SubmarineUpgradesModule _submarineUpgradesModule;
        [Dependency]
        private DraviBex.SharedLogic.PseudoDefinitions definitions;
        [Dependency]
        private DraviBex.Localization.ILocalization _localization;
        [SerializeField]
        private GameObject _upgradeInfo;
        [SerializeField]
        private TextMeshProUGUI _upgradeInfoText;
        [SerializeField]
        private TextMeshProUGUI _upgradeLevelInfo;
        [SerializeField]
        private TextMeshProUGUI _upgradeLevelInfo2;
        [SerializeField]
        private TextMeshProUGUI _сhanceInfoText;
        [SerializeField]
        private Image _upgradeInfoIcon;
        [SerializeField]
        private LocalizeTextmeshProUGUI _upgradeNameInfo;
        [SerializeField]
        private LocalizeTextmeshProUGUI _propertyInfoText;
        [SerializeField]
        private System.Collections.Generic.List<UpgradeViewData> _bluprintsviewData = new System.Collections.Generic.List<UpgradeViewData>();
        /// <summary>
        /// Set by SelectUpgrade; UpdateChanceText reads it, so a type must be selected first.
        /// </summary>
        private S.SubmarineBlueprintType _selectedType;

        [Serializable]
        private partial class UpgradeViewData
        {
            public S.SubmarineBlueprintType type;
            public Sprite icon;
            /// <summary>
            /// keyProperty and keyName are localization keys handed to LocalizeTextmeshProUGUI
            /// components rather than display text.
            /// </summary>
            public string keyProperty;
            public string keyName;
        }

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public void SelectUpgrade(S.SubmarineBlueprintType type)
        {
            _selectedType = type;
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            S.SubmarineItem item = _submarinesModule.GetActiveSubmarine();
            SubmarineStats stats = _submarinesModule.GetStats(item);

            // Shown first and hidden again only in the max-level branch.
            _upgradeInfo.SetActive(true);
            string[] weaponId = definitions.GetShipDef(item.ItemId).TurretWeaponIds;

            int upgradeLvl = _submarineUpgradesModule.GetSubmarineUpgradeLevel(_selectedType, item);

            _upgradeInfoText.text = string.Format(_localization.Get("LevelUpgrade"), _selectedType.ToString(), upgradeLvl);
            SetLevelText(upgradeLvl);

            // Each selectable type needs an entry in _bluprintsviewData, since the view reads the
            // found entry's fields.
            SetUpgradeView(_bluprintsviewData.Find(s => s.type == _selectedType));

            if (_submarineUpgradesModule.HasUpgradeMaxLevel(_selectedType, item))
            {
                _upgradeInfo.SetActive(false);
                SetUpgadeChanceText(_localization.Get("СhanceUpgradeMax"));
                SetUpgadeValueChangeText(0, 0);
            }
            else
            {
                // Weapon types turn the delta into firepower as the chance panel does: firepower
                // 120 times 0.1 shows as "+12".
                float rise = _submarineUpgradesModule.GetSubmarineUpgradeDelta(_selectedType, _submarinesModule.ActiveSubmarineIndex);

                if (_selectedType == S.SubmarineBlueprintType.MainWeaponDamage)
                {
                    rise = Utilities.CalculateShipFirepowerForItem(weaponId[0]) * rise;
                }
                if (_selectedType == S.SubmarineBlueprintType.SecondWeaponDamage)
                {
                    rise = Utilities.CalculateShipFirepowerForItem(weaponId[1]) * rise;
                }

                SetUpgadeValueChangeText(rise, 0);
                // Starts from zero extra blueprints; callers pass other counts later.
                UpdateChanceText(0);
            }
        }

        public void UpdateChanceText(int blueprints)
        {

            // The module returns a fraction: 0.734 shows as 73%, and the result is clamped to
            // 0–99.
            var chance = Mathf.Clamp(Mathf.RoundToInt(_submarineUpgradesModule.GetBlueprintChanceUpgrade(_selectedType, blueprints) * 100f), 0, 99);

            SetUpgadeChanceText(string.Format("{0}%", chance));
        }

        private void SetUpgradeView(UpgradeViewData viewData)
        {
            SetUpgadeIcon(viewData.icon);
            SetUpgadePropertyText(viewData.keyProperty);
            SetUpgadeTitleName(viewData.keyName);
        }

        private void SetLevelText(int lvl)
        {
            if (_upgradeLevelInfo != null)
            {
                _upgradeLevelInfo.text = lvl.ToString();
            }
            if (_upgradeLevelInfo2 != null)
            {
                _upgradeLevelInfo2.text = lvl.ToString();
            }
        }

        private void SetUpgadeIcon(Sprite icon)
        {
            if (_upgradeInfoIcon != null)
            {
                _upgradeInfoIcon.sprite = icon;
            }
        }

        private void SetUpgadeTitleName(string name)
        {
            if(_upgradeNameInfo != null)
            {
                _upgradeNameInfo.Key = name;
            }
        }

        private void SetUpgadePropertyText(string key)
        {
            if (_propertyInfoText != null)
            {
                _propertyInfoText.Key = key;
            }
        }
        private void SetUpgadeValueChangeText(float value, int round)
        {
            if (_upgradeInfoText != null)
            {
                // Math.Round with 0 digits rounds halves to even, so 2.5 shows as "+2" and 3.5 as
                // "+4".
                _upgradeInfoText.text = string.Format("+{0}", System.Math.Round(value, round).ToString());
            }
        }

        private void SetUpgadeChanceText(string chanceText)
        {
            if (_сhanceInfoText != null)
            {
                _сhanceInfoText.text = chanceText;
            }
        }
    }
}
