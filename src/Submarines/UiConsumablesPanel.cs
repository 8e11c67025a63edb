/*
 * Adds live refresh and a menu link to the consumable slot row: it repaints whenever the active
 * submarine changes, and clicking a non-locked slot opens the consumable menu for that slot.
 */
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using RPC;
using DraviBex.UI;
using S;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    public partial class UiConsumablesPanel : UiConsumableBasePanel
    {
        [Dependency]
        private Gui _gui;

        protected override void Awake()
        {
            base.Awake();
            _submarinesModule.OnChangeSelectedSubmarineIndex.Subscribe(OnChangeActiveSubmarine);
        }

        private void OnDestroy()
        {
            _submarinesModule.OnChangeSelectedSubmarineIndex.Unsubscribe(OnChangeActiveSubmarine);
        }

        private void OnChangeActiveSubmarine(int slotIndex)
        {
            SetInfo();
        }

        protected override void OnItemClicked(UiConsumableItem item)
        {
            base.OnItemClicked(item);

            if (item.State != ConsumableItemState.Lock)
            {
                // The index passed is the slot's position in _activeItems, which matches its
                // module slot index.
                _gui.Show<UiConsumableMenuController>()
                    .SelectConsumableController(item, _activeItems.IndexOf(item));
            }
        }
    }
}
