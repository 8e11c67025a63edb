/*
 * Recolors the whole upgrades list whenever one type is selected. Each row gets its level, the
 * available color if the module reports it can be upgraded or the default color otherwise, and
 * full alpha only when it is the selected type.
 */
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    public partial class UiUpgradesPanel : MonoBehaviour
    {
        [Dependency]
        private SubmarinesModule _submarinesModule;
        [Dependency]
        private SubmarineUpgradesModule _submarineUpgradesModule;
        [SerializeField]
        private System.Collections.Generic.List<UiUpgradeItem> _items = new System.Collections.Generic.List<UiUpgradeItem>();
        [SerializeField]
        private Color _availableColor;
        [SerializeField]
        private Color _defaultColor;
        /// <summary>
        /// Alpha applied to every row except the selected one.
        /// </summary>
        [SerializeField]
        private float _inactiveColorAlpha;

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public void SelectItem(S.SubmarineBlueprintType type)
        {
            S.SubmarineItem item = _submarinesModule.GetActiveSubmarine();
            _items.ForEach
                (
                    x =>
                    {
                        x.SetLevel(_submarineUpgradesModule.GetSubmarineUpgradeLevel(x.BlueprintType, item));
                        var color = _submarineUpgradesModule.CanUpgrade(x.BlueprintType, item) ? _availableColor : _defaultColor;
                        // Only alpha marks the selection, so the hue keeps showing availability.
                        // With _inactiveColorAlpha 0.4 the selected row is opaque and the others
                        // are drawn at 40%.
                        color.a = x.BlueprintType == type ? 1 : _inactiveColorAlpha;
                        x.Select(color);
                    }
                );
        }
    }
}
