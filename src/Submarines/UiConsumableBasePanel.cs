/*
 * Builds and fills a row of slot views for the active submarine's emblem, consumable and torpedo
 * modules. Awake injects dependencies, and Init then instantiates the views once, in slot order,
 * with separators and an optional ult view. SetInfo repaints them from the submarine's ModuleSlots
 * on every enable. _activeItems holds only the slot views, so its index i lines up with
 * ModuleSlots[i]. Consumable slots past the submarine's unlocked count render as locks, and
 * clicking a lock explains at which level it opens; subclasses extend the click handling.
 */
using DraviBex.Localization;
using System.Linq;
using DraviBex.UI;
using S;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    public partial class UiConsumableBasePanel : MonoBehaviour
    {
        [Dependency]
        protected DraviBex.SharedLogic.Modules.ConsumableModule _consumableModule;
        [Dependency]
        protected DraviBex.SharedLogic.Modules.StorageModule _storageModule;
        [Dependency]
        protected DraviBex.SharedLogic.Modules.SubmarinesModule _submarinesModule;
        [Dependency]
        private DraviBex.SharedLogic.Definitions _definitions;
        [Dependency]
        private ILocalization _localization;
        [Dependency]
        private SpritesDatabase _spritesDatabase;
        [SerializeField]
        private Transform _content;
        [SerializeField]
        private UiConsumableItem _itemPrefab;
        [SerializeField]
        private UiUltItem _ultPrefab;
        [SerializeField]
        private GameObject _separatorPrefab;
        public System.Action<UiConsumableItem, int> OnSelectItem;
        /// <summary>
        /// Slot views in creation order: emblems, then consumables, then torpedoes. Separators and
        /// the ult view are kept out, so indices match module slots.
        /// </summary>
        protected System.Collections.Generic.List<UiConsumableItem> _activeItems = new System.Collections.Generic.List<UiConsumableItem>();
        protected SubmarineItem _submarineItem;
        private DraviBex.SharedLogic.Modules.SubmarineDef _submarineDef;
        private UiUltItem ultItem;
        private int _emblemSlotLimit;
        private int _moduleSlotLimit;
        private int _torpedoSlotLimit;

        protected virtual void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            Init();
        }

        private void OnEnable()
        {
            SetInfo();
        }

        protected virtual void Init()
        {
            // Slot counts are read once here; SetInfo only repaints the views created at this
            // point.
            _emblemSlotLimit = _consumableModule.EmblemSlotsCount;
            _moduleSlotLimit = _consumableModule.ConsumableMaxSlots;
            _torpedoSlotLimit = _consumableModule.TorpedoSlotsCount;

            if (_ultPrefab != null)
            {
                // When a prefab is set, the ult view and its separator go first, before the emblem
                // slots.
                ultItem = GameObject.Instantiate(_ultPrefab, _content);
                GameObject.Instantiate(_separatorPrefab, _content);
            }

            AddSlots(DraviBex.SharedLogic.Modules.ModuleSlotType.Emblem, _emblemSlotLimit);

            GameObject.Instantiate(_separatorPrefab, _content);

            AddSlots(DraviBex.SharedLogic.Modules.ModuleSlotType.Consumable, _moduleSlotLimit);

            GameObject.Instantiate(_separatorPrefab, _content);

            AddSlots(DraviBex.SharedLogic.Modules.ModuleSlotType.Torpedo, _torpedoSlotLimit);
        }

        protected void AddSlots(DraviBex.SharedLogic.Modules.ModuleSlotType slotType, int amount)
        {
            for (int i = 0; i < amount; i++)
            {
                var item = GameObject.Instantiate(_itemPrefab, _content);
                item.Selected = false;
                item.SlotType = slotType;
                _activeItems.Add(item);
            }
        }

        public virtual void SetInfo()
        {
            _submarineItem = _submarinesModule.GetActiveSubmarine();
            _submarineDef = _definitions.SubmarineDefDict[_submarineItem.ItemId];
            if (_ultPrefab != null)
            {
                ultItem.SetUltInfo(_submarineDef);
            }
            int consumableIndex = 0;
            // Walks every slot view; i indexes both _activeItems and the submarine's ModuleSlots.
            for (int i = 0; i < _activeItems.Count; i++)
            {
                var itemView = _activeItems[i];
                if (itemView.SlotType == DraviBex.SharedLogic.Modules.ModuleSlotType.Consumable)
                {
                    // consumableIndex counts the consumable views seen so far. With 3 consumable
                    // views and a count of 1, the first view passes (1 <= 0 is false) and the
                    // second and third become locks (1 <= 1, 1 <= 2).
                    int consumablesCount = _consumableModule.ConsumableSlotsCount(_submarineItem, _submarineDef);
                    if (consumablesCount <= consumableIndex++)
                    {
                        itemView.SetData(GetLockRenderData());
                        continue;
                    }
                }
                // A null ModuleSlots array or an empty entry paints the slot as empty.
                if (_submarineItem.ModuleSlots == null || string.IsNullOrEmpty(_submarineItem.ModuleSlots[i]))
                {
                    itemView.SetData(GetEmptyRenderData());
                }
                else
                {
                    var moduleDef = _definitions.ConsumableModuleDefDict[_submarineItem.ModuleSlots[i]];

                    ConsumableItemRenderData renderData = new ConsumableItemRenderData();
                    renderData.ItemId = moduleDef.Id;
                    renderData.State = UiConsumableItem.GetStateByModuleType(itemView.SlotType);
                    renderData.Amount = GetSubmarineConsumableAmount(_submarineItem, moduleDef.Id);
                    renderData.Tier = moduleDef.Tier;
                    renderData.Rarity = moduleDef.Rarity;
                    renderData.Icon = _spritesDatabase.GetSprite(UiConsumableItem.GetSpriteName(moduleDef.Id, itemView.SlotType));
                    renderData.SelectAction = OnItemClicked;

                    itemView.SetData(renderData);
                }
            }
        }

        int GetSubmarineConsumableAmount(SubmarineItem item, string itemId)
        {
            // Counts by id across all of the submarine's Modules, so duplicate modules raise the
            // amount shown on the slot.
            return item.Modules.Count(x => x.ItemId == itemId);
        }

        ConsumableItemRenderData GetEmptyRenderData()
        {
            // Empty and lock views still get OnItemClicked, so clicks on them reach the lock
            // message or a subclass handler.
            return new ConsumableItemRenderData
            {
                State = ConsumableItemState.Empty,
                Icon = _spritesDatabase.GetSprite(ConsumableItemState.Empty.ToString()),
                SelectAction = OnItemClicked
            };
        }

        ConsumableItemRenderData GetLockRenderData()
        {
            return new ConsumableItemRenderData
            {
                State = ConsumableItemState.Lock,
                Icon = _spritesDatabase.GetSprite(ConsumableItemState.Lock.ToString()),
                SelectAction = OnItemClicked
            };
        }

        /// <summary>
        /// The base behaviour reacts only to lock slots; overrides add handling for other states.
        /// </summary>
        protected virtual void OnItemClicked(UiConsumableItem item)
        {
            // если выбран замок показываем сообщение
            if (item.State == ConsumableItemState.Lock)
            {
                SubmarineItem activeSubmarine = _submarinesModule.GetActiveSubmarine();
                var submarineDef = _definitions.SubmarineDefDict[activeSubmarine.ItemId];
                // Lock views, in the order they were created.
                var list = _activeItems.FindAll(x => x.State == ConsumableItemState.Lock);

                // если выбран замок первый то 2с, иначе 3с
                int index = list.IndexOf(item) == 0 ? submarineDef.AddConsSlot2AtLevel : submarineDef.AddConsSlot3AtLevel;
                // если замок один, а открыт 2с (закрыт 3с) показывать 3с
                index = list.Count == 1 ? submarineDef.AddConsSlot3AtLevel : index;
                ShowItemLockBox(index);
            }
        }

        protected void ShowItemLockBox(int level)
        {
            // The level is passed as the single format argument of the localized ModuleLockFull
            // text.
            var descMessage = string.Format(_localization.Get("ModuleLockFull"), level);

            MessageBoxScreen.Show(new MessageBoxDef()
            {
                Caption = _localization.Get("ModuleLock"),
                Description = descMessage,
                ButtonALabel = _localization.Get("OK")
            });
        }
    }
}
