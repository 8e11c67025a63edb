/*
 * Start wires each type button to one blueprint type by index and opens on Hull. The selected type
 * and the extra blueprint count are state shared by the handlers. AddBlueprint raises the count,
 * and UpgradeInfo resets it. TryUpgrade checks the max level, money and blueprints, then sends the
 * upgrade command. It compares the level before and after to tell success, then shows the chance
 * panel. Hiding that panel opens the perk dialog if perks are waiting.
 */
using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using S;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    /// <summary>
    /// The workshop: picks an upgrade type of the active boat, adds blueprints to raise the chance
    /// and tries the upgrade, showing the roll in the chance panel and the perks it grants after.
    /// </summary>
    public class UiWorkshopMenuController : UiMenuBaseController
    {
        [Dependency]
        private SubmarinesModule _submarinesModule;
        [Dependency]
        private SubmarineUpgradesModule _upgradesModule;
        [Dependency]
        private MoneyModule _moneyModule;
        [Dependency]
        private BlueprintModule _blueprintModule;
        [Dependency]
        private PerksModule _perksModule;
        [SerializeField]
        private UiUpgradesPanel _upgradesPanel;
        [SerializeField]
        private UiUpgradeInfoPanel _infoPanel;
        [SerializeField]
        private UiBlueprintsPanel _blueprintsPanel;
        [SerializeField]
        private UiUpgradeSubmarineInfoPanel _submarineInfoPanel;
        [SerializeField]
        private UiUpgradeButton _upgradeButton;
        [SerializeField]
        private UiUpgradeChancePanel _chancePanel;
        [SerializeField]
        private List<Button> _typeButtons = new List<Button>();
        [SerializeField]
        private Button _addBlueprintButton;
        [SerializeField]
        private Button _tryUpgradeButton;

        /// <summary>
        /// The order matters: the i-th entry of _typeButtons selects Types[i].
        /// </summary>
        private static readonly SubmarineBlueprintType[] Types =
        {
            SubmarineBlueprintType.Hull, SubmarineBlueprintType.Engine, SubmarineBlueprintType.MainWeapon, SubmarineBlueprintType.SecondWeapon
        };

        private SubmarineBlueprintType _type = SubmarineBlueprintType.Hull;
        private int _extraBlueprints;

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            // Stops at the shorter list. A fifth button gets no listener, and with only three
            // buttons SecondWeapon can't be picked by click.
            for (var i = 0; i < _typeButtons.Count && i < Types.Length; i++)
            {
                // Copying to a local gives each lambda its own type. A captured i would be 4 for
                // every button after the loop and index past Types.
                var type = Types[i];
                _typeButtons[i].onClick.AddListener(() => UpgradeInfo(type));
            }
            _addBlueprintButton.onClick.AddListener(AddBlueprint);
            _tryUpgradeButton.onClick.AddListener(TryUpgrade);
            _chancePanel.OnHide += OnChancePanelHide;
            // The screen opens on Hull with no extra blueprints.
            UpgradeInfo(_type);
        }

        private void OnDestroy()
        {
            _chancePanel.OnHide -= OnChancePanelHide;
        }

        /// <summary>
        /// Shows the type in every panel, with no extra blueprints added.
        /// </summary>
        public void UpgradeInfo(SubmarineBlueprintType type)
        {
            _type = type;
            // Switching type discards the blueprints added for the previous one.
            _extraBlueprints = 0;
            _upgradesPanel.SelectItem(type);
            _infoPanel.SelectUpgrade(type);
            _blueprintsPanel.SelectUpgrade(type);
            _submarineInfoPanel.SelectUpgrade(type);
            _upgradeButton.SelectUpgrade(type);
        }

        private void AddBlueprint()
        {
            // Each click adds one; after two clicks the button and chance text are both shown for
            // 2 extra blueprints.
            _extraBlueprints++;
            _upgradeButton.SelectUpgrade(_type, _extraBlueprints);
            _infoPanel.UpdateChanceText(_extraBlueprints);
        }

        private void TryUpgrade()
        {
            var item = _submarinesModule.GetActiveSubmarine();
            // The tier comes from the active boat's def and picks which blueprints SubmarineEnough
            // counts.
            var tier = _defs.SubmarineDefDict[item.ItemId].Tier;
            // If any check fails, the method returns without sending a command or showing the
            // panel.
            if (_upgradesModule.HasUpgradeMaxLevel(_type, item)
                || !_moneyModule.EnoughMoney(MoneyType.Money, _upgradeButton.MoneyPirce)
                || !_blueprintModule.SubmarineEnough(_type, tier, _upgradeButton.NeedBlueprints))
            {
                return;
            }
            // Level, gain and chance are read before the command, so the panel shows the values
            // that held for this attempt.
            var level = _upgradesModule.GetSubmarineUpgradeLevel(_type, item);
            var gain = _upgradesModule.GetSubmarineUpgradeDelta(_type, _submarinesModule.ActiveSubmarineIndex);
            var chance = _upgradesModule.GetBlueprintChanceUpgrade(_type, _extraBlueprints);
            SharedLogicCommand.SubmarineUpgradesModule.TryUpgrade(_type, _submarinesModule.ActiveSubmarineIndex, _upgradeButton.NeedBlueprints);
            // The boat is fetched again after the command, and its level is compared with the one
            // read before: 3 then 4 makes risen true, 3 then 3 false.
            item = _submarinesModule.GetActiveSubmarine();
            var risen = _upgradesModule.GetSubmarineUpgradeLevel(_type, item) > level;
            _chancePanel.gameObject.SetActive(true);
            _chancePanel.SetData(_type, 0, risen, _submarinesModule.GetStats(item), gain, chance, _extraBlueprints);
        }

        private void OnChancePanelHide(UiUpgradeChancePanel panel)
        {
            // The panel only raises OnHide; this handler is what deactivates it.
            panel.gameObject.SetActive(false);
            var item = _submarinesModule.GetActiveSubmarine();
            var perks = _perksModule.PerksToChoose(item.SerialId);
            // The perk dialog opens only when the module lists at least one perk for this boat's
            // serial id.
            if (perks.Length > 0)
            {
                _gui.Show<UiChoosePerkPanel>(GuiScreenType.Dialog, false).SetData(item.SerialId, perks);
            }
        }
    }
}
