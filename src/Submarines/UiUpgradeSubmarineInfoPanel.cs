/*
 * Refreshes the submarine stat views for a selected blueprint type. The main panel shows the
 * active submarine's stats, and the info panel shows them together with the gain the next upgrade
 * of that type adds. The submarine and its stats are re-read from SubmarinesModule on each
 * selection; Awake fills them once after injection.
 */
using DG.Tweening;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
namespace Submarines
{
    public partial class UiUpgradeSubmarineInfoPanel : MonoBehaviour
    {
        [Dependency]
        private SubmarinesModule _submarinesModule;
        [Dependency]
        private SubmarineUpgradesModule _submarineUpgradesModule;
        [SerializeField]
        private UiBoatMainBase _boatMainPanel;
        [SerializeField]
        private UiBoatInfoUpgrade _boatInfoPanel;
        private S.SubmarineBlueprintType _selectedType;
        private S.SubmarineItem activeSubmarine;
        private SubmarineStats _stats;

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);

            // Must follow BuildUp, as it reads the injected modules.
            UpdateValues();
        }

        public void SelectUpgrade(S.SubmarineBlueprintType type)
        {

            _selectedType = type;
            UpdateInfo();
        }
        private void UpdateValues()
        {
            activeSubmarine = _submarinesModule.GetActiveSubmarine();
            _stats = _submarinesModule.GetStats(activeSubmarine);
        }
        private void UpdateInfo()
        {
            // Re-read on every selection so stats reflect upgrades made since Awake.
            UpdateValues();


            if (_boatMainPanel != null)
            {
                _boatMainPanel.ShowMainStatsBoat(activeSubmarine);
            }
            // Without an info panel only the main stats are refreshed.
            if (_boatInfoPanel == null)
            {
                return;
            }
            _boatInfoPanel.ShowStatsInfoBoat(activeSubmarine);

            float upgradeDelta = _submarineUpgradesModule.GetSubmarineUpgradeDelta(_selectedType, _submarinesModule.ActiveSubmarineIndex);

            // Only these four types map to a stat row; any other type leaves the info panel
            // showing plain stats.
            switch (_selectedType)
            {
                case S.SubmarineBlueprintType.Hull:
                    _boatInfoPanel.SetHealthTextDelta(_stats.Health, upgradeDelta);
                    break;
                case S.SubmarineBlueprintType.Engine:
                    _boatInfoPanel.SetSpeedTextDelta(_stats.Speed, upgradeDelta);
                    break;
                case S.SubmarineBlueprintType.MainWeaponDamage:

                    _boatInfoPanel.SetMainWeaponTextDelta(_stats.MainWeapon, upgradeDelta);
                    break;
                case S.SubmarineBlueprintType.SecondWeaponDamage:
                    _boatInfoPanel.SetSecondWeaponTextDelta(_stats.SecondWeapon, upgradeDelta);
                    break;
            }
        }


    }
}
