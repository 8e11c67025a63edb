/*
 * Lets the player pick one consumable slot of a submarine, marks it as selected and reports it
 * through OnSelectItem. The panel refreshes through SetInfo whenever the consumable module reports
 * an equip, unequip or consume, or storage reports a removal. It subscribes to these in Awake and
 * unsubscribes in OnDestroy.
 */
using System;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    public class UiSelectConsumablePanel : UiConsumableBasePanel
    {
        public UiSelectConsumablePanel()
        {
            // A no-op default lets SelectConsumable invoke OnSelectItem without a null check.
            OnSelectItem = (s,x) => { };
        }

        protected override void Awake()
        {
            base.Awake();            

            // Subscriptions follow BuildUp, so the module fields they use are filled first.
            ContainerHolder.Container.BuildUp(this);
            _consumableModule.OnModuleEquiped.Subscribe(OnModuleEquiped);
            _consumableModule.OnModuleUnequiped.Subscribe(OnModuleUnequiped);
            _consumableModule.OnModuleConsumed.Subscribe(OnModuleConsumed);
            _storageModule.OnItemRemoved.Subscribe(OnItemRemoved);
        }

        public void SelectConsumable(int slotIndex)
        {
            // Every selection is cleared first, so exactly one item ends up selected.
            _activeItems.ForEach(s=>s.Selected=false);
            var item = _activeItems[slotIndex];
            item.Selected = true;
            OnSelectItem(item, slotIndex);
        }

        private void OnModuleEquiped(string moduleId, ModuleSlotType moduleSlotType)
        {
            SetInfo();
        }

        private void OnModuleUnequiped(string moduleId, ModuleSlotType moduleSlotType)
        {
            SetInfo();
        }

        private void OnModuleConsumed(string moduleId, ModuleSlotType moduleSlotType)
        {
            SetInfo();
        }

        private void OnItemRemoved()
        {
            SetInfo();
        }

        public bool HasSlotLoaded(int slotIndex)
        {
            if (_submarineItem.ModuleSlots == null)
            {
                return false;
            }

            // A null or empty id at the index counts as an empty slot; a null slot array means no
            // slot is loaded.
            return !string.IsNullOrEmpty(_submarineItem.ModuleSlots[slotIndex]);
        }

        protected override void OnItemClicked(UiConsumableItem item)
        {
            base.OnItemClicked(item);
            // Locked items still get the base click handling but never become selected.
            if (item.State != ConsumableItemState.Lock)
            {
                SelectConsumable(_activeItems.IndexOf(item));
            }
        }

        void OnDestroy()
        {
            _consumableModule.OnModuleEquiped.Unsubscribe(OnModuleEquiped);
            _consumableModule.OnModuleUnequiped.Unsubscribe(OnModuleUnequiped);
            _consumableModule.OnModuleConsumed.Unsubscribe(OnModuleConsumed);
            _storageModule.OnItemRemoved.Unsubscribe(OnItemRemoved);
        }

        public int GetItemIndex(UiConsumableItem item)
        {
            return _activeItems.IndexOf(item);
        }
    }
}
