/*
 * Lists the consumable modules that fit the slot picked in the menu and decides what the install
 * button does for the chosen entry. It draws pooled item and empty filler objects under one
 * content transform. UpdateStorage rebuilds the list on every change: it returns shown objects to
 * their pools, gathers module ids from storage and from the active boat, renders the ones matching
 * the slot, pads with fillers, sorts by tier and selects an entry. Selecting fills the info panel
 * and sets ButtonState and SelectedConsumableId, which the menu controller reads when installing.
 * Equip, unequip, consume and storage-removal events, and the toggle, each trigger a rebuild.
 */
using System;
using System.Linq;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using S;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using Math = System.Math;

namespace Submarines
{
	public partial class UiConsumableStoragePanel : MonoBehaviour
	{
		/// <summary>
		/// SetButtonState checks these in priority order: TakeOff, Using, RepeatMechanic,
		/// Uncompatible, then Install.
		/// </summary>
		public enum InstallButtonState
		{
			Install,
			TakeOff,
			Using,
			RepeatMechanic,
			Uncompatible
		}

		[Dependency]
		private ConsumableModule _consumableModule;
		[Dependency]
		private StorageModule _storageModule;
		[Dependency]
		private SubmarinesModule _submarinesModule;
		[Dependency]
		private DraviBex.SharedLogic.Definitions _definitions;
		[Dependency]
		private DraviBex.UI.SpritesDatabase _spritesDatabase;
		[SerializeField]
		private Toggle _toggleShowCompatible;
		[SerializeField]
		private UIColorButton _buttonInstall;
		[SerializeField]
		private UiModuleInfoPanel _moduleInfoPanel;
		[SerializeField]
		private Transform _content;
		[SerializeField]
		private UiConsumableItem _itemPrefab;
		[SerializeField]
		private GameObject _emptyPrefab;
		/// <summary>
		/// Number of item instances created up front by CreatePool; GetItemFromPool instantiates
		/// more when the queue runs dry.
		/// </summary>
		[SerializeField]
		private int sizePool;
		/// <summary>
		/// Also the total cell count that UpdateStorage pads to with fillers while fewer items than
		/// this are shown.
		/// </summary>
		[SerializeField]
		private int sizeEmptyPool;
		private System.Collections.Generic.Queue<UiConsumableItem> _pool = new System.Collections.Generic.Queue<UiConsumableItem>();
		private System.Collections.Generic.Queue<GameObject> _poolEmpty = new System.Collections.Generic.Queue<GameObject>();
		/// <summary>
		/// The items currently shown; ClearItems hands them back to _pool at the start of each
		/// rebuild.
		/// </summary>
		private System.Collections.Generic.List<UiConsumableItem> _activeItems = new System.Collections.Generic.List<UiConsumableItem>();
		private System.Collections.Generic.List<GameObject> _activeEmptyItems = new System.Collections.Generic.List<GameObject>();
		/// <summary>
		/// Set by ShowConsumablesByType. Its SlotType filters the list and its ItemId marks the
		/// module already in that slot. UpdateStorage reads it without a null check, so it must be
		/// set before any rebuild.
		/// </summary>
		private UiConsumableItem _selectedConsumableItem;
		private string _selectedConsumableId;
		private SubmarineItem _submarineItem;
		private SubmarineDef _submarineDef;

		public InstallButtonState ButtonState { get; set; }

		public string SelectedConsumableId
		{
			get { return _selectedConsumableId; }
		}

		private void Awake()
		{
			// Injection comes before the subscriptions because they use the injected modules.
			ContainerHolder.Container.BuildUp(this);
			
			_consumableModule.OnModuleEquiped.Subscribe(OnModuleEquiped);
			_consumableModule.OnModuleUnequiped.Subscribe(OnModuleUnequiped);
			_consumableModule.OnModuleConsumed.Subscribe(OnModuleConsumed);
			_storageModule.OnItemRemoved.Subscribe(OnItemRemoved);
			// Builds both pools and hooks the toggle.
			Init();
		}

		private void OnEnable()
		{
		}

		private void OnItemRemoved()
		{
			UpdateStorage();
		}

		private void OnModuleConsumed(string moduleId, ModuleSlotType slotType)
		{
			UpdateStorage();
		}

		private void Init()
		{
			CreatePool();
			_toggleShowCompatible.onValueChanged.AddListener(OnToggleValueChanged);
		}

		private void OnToggleValueChanged(bool value)
		{
			UpdateStorage();
		}

		private void OnModuleEquiped(string moduleId, ModuleSlotType slotType)
		{
			UpdateStorage();
		}

		private void OnModuleUnequiped(string moduleId, ModuleSlotType slotType)
		{
			UpdateStorage();
		}

		public void ShowConsumablesByType(UiConsumableItem consumableItem)
		{
			_selectedConsumableItem = consumableItem;
			UpdateStorage();
		}

		public void UpdateStorage()
		{
			ClearItems();
			ClearEmptyItems();
			_submarineItem = _submarinesModule.GetActiveSubmarine();
			_submarineDef = _definitions.SubmarineDefDict[_submarineItem.ItemId];
			// With the toggle on, None is passed for both filters instead of the active boat's own
			// faction and type.
			var faction = _toggleShowCompatible.isOn ? SubmarineFaction.None : _submarineDef.Faction;
			var boatType = _toggleShowCompatible.isOn ? SubmarineType.None : _submarineDef.BoatType;
			// Collects the distinct def ids of the modules GetModules returns for that filter.
			var existedModuleDefIds = _consumableModule.GetModules(faction, boatType).Select(x => x.ItemId).Distinct().ToArray();
			// Also collects modules fitted on the boat in this slot type for which
			// HasStorageModule is false, so they are listed as well.
			var installedModuleDefs =
				Array.FindAll(_consumableModule.GetDefs(_submarineItem),
					(d => _consumableModule.GetSlotType(d) == _selectedConsumableItem.SlotType && !_consumableModule.HasStorageModule(d.Id)));
			
			// Union also drops ids that appear in both sets.
			var existedAndCompatibleModuleIds = existedModuleDefIds.Union(installedModuleDefs.Select(d => d.Id).ToArray()).ToArray();
			foreach (var moduleDefId in existedAndCompatibleModuleIds)
			{
				var moduleDef = _definitions.ConsumableModuleDefDict[moduleDefId];
				// Ids from storage can belong to any slot type, so only those matching the picked
				// slot are rendered.
				if (_consumableModule.GetSlotType(moduleDef) == _selectedConsumableItem.SlotType)
				{
					var consumableItem = GetItemFromPool();
					_activeItems.Add(consumableItem);
					consumableItem.gameObject.SetActive(true);
					var renderData = new ConsumableItemRenderData
					{
						ItemId = moduleDef.Id,
						Rarity = moduleDef.Rarity,
						State = UiConsumableItem.GetStateByModuleType(_selectedConsumableItem.SlotType),
						Amount = _consumableModule.GetConsumableAmount(moduleDef.Id),
						Tier = moduleDef.Tier,
						Faction = moduleDef.Faction,
						Icon = _spritesDatabase.GetSprite(UiConsumableItem.GetSpriteName(moduleDef.Id, _selectedConsumableItem.SlotType)),
						SelectAction = OnSelectConsumableItem,
						Loaded = IsItemLoaded(_submarineItem, moduleDef.Id),
						Uncompatible = !IsItemCompatible(_submarineDef, moduleDef)
					};
					
					// An entry is marked selected, and as sitting in the active slot, only when
					// the slot is not empty and holds this module.
					consumableItem.Selected = renderData.InActiveSlot = _selectedConsumableItem.State != ConsumableItemState.NoSelected && _selectedConsumableItem.ItemId == moduleDef.Id;
					consumableItem.SetData(renderData);

				}
			}

			// Padding example, with sizeEmptyPool 8. With 3 items, 8-3=5 fillers are added. With
			// 10 items, |8-10|%4=2, so needCount is 2 and the total is 12. With 8 items, 0%4=0, so
			// 4 fillers are added and the total is 12. Overflowing cases end on a multiple of 4.
			var needCount = 4 - Math.Abs(sizeEmptyPool - _activeItems.Count) % 4;
			var countEmpty = sizeEmptyPool - _activeItems.Count <= 0 ? needCount : sizeEmptyPool - _activeItems.Count;
			for (var i = 0; i < countEmpty; i++)
			{
				var itemEmpty = GetEmptyItemFromPool();
				_activeEmptyItems.Add(itemEmpty);
				itemEmpty.SetActive(true);
				itemEmpty.transform.SetAsLastSibling();
			}
			
			
			// With nothing to show, the no-items text appears, and passing null hides the install
			// button and clears the info panel.
			if (_activeItems.Count == 0)
			{
				_moduleInfoPanel.SetNoDescription(_selectedConsumableItem);
				OnSelectConsumableItem(null);
			}
			else
			{
				// Sorting descending and then reversing gives ascending tier. The stable sort
				// keeps equal tiers in insertion order, so after Reverse they come out in reverse
				// insertion order.
				_activeItems = _activeItems.OrderByDescending(a => a.Tier).Reverse().ToList();
				UiConsumableItem selectedItem = null;
				foreach (var item in _activeItems)
				{
					// Moving each item to the end in turn makes the sibling order match the sorted
					// list.
					item.transform.SetAsLastSibling();
					if (selectedItem == null)
					{
						selectedItem = item.Selected ? item : null;
					}
				}
				
				// The entry holding the slot's current module wins; otherwise the lowest-tier
				// entry is selected.
				selectedItem = selectedItem ? selectedItem : _activeItems[0];
				OnSelectConsumableItem(selectedItem);
				
				// Fillers are pushed after the sorted items so they trail the list.
				foreach (var emptyItem in _activeEmptyItems)
				{
					emptyItem.transform.SetAsLastSibling();
				}
			}
		}

		private void OnSelectConsumableItem(UiConsumableItem item)
		{
			if (item == null)
			{
				_buttonInstall.gameObject.SetActiveFast(false);
				_moduleInfoPanel.ClearInfoModule();
				return;
			}

			_selectedConsumableId = item.ItemId;

			SetModuleInfo(item);

			// Only one entry is flagged at a time.
			_activeItems.ForEach(x => x.Selected = false);
			item.Selected = true;

			SetButtonState(item);
		}

		private void SetModuleInfo(UiConsumableItem item)
		{
			_moduleInfoPanel.SetInfoModule(item);
		}

		private void SetButtonState(UiConsumableItem item)
		{
			_buttonInstall.gameObject.SetActiveFast(true);

			// The first matching check wins, so the slot's own module gives TakeOff even though it
			// also counts as loaded.
			if (item.ItemId == _selectedConsumableItem.ItemId)
			{
				ButtonState = InstallButtonState.TakeOff;
				_buttonInstall.Name = "ModuleTakeOffButton";
				_buttonInstall.ColorButton = ButtonColor.Green;
			}
			else if (item.Loaded)
			{
				ButtonState = InstallButtonState.Using;
				_buttonInstall.Name = "ModuleIsUseButton";
				_buttonInstall.ColorButton = ButtonColor.Red;
			}
			else if (HasAlreadyThatMechanic(item.ItemId))
			{
				ButtonState = InstallButtonState.RepeatMechanic;
				_buttonInstall.Name = "ModuleMechanicUseButton";
				_buttonInstall.ColorButton = ButtonColor.Red;
			}
			else if (item.Uncompatible)
			{
				ButtonState = InstallButtonState.Uncompatible;
				// The button Name comes from the first failing check in GetUncompatibleText.
				_buttonInstall.Name = GetUncompatibleText(_submarineDef,  _definitions.ConsumableModuleDefDict[item.ItemId]);
				_buttonInstall.ColorButton = ButtonColor.Red;
			}
			else
			{
				ButtonState = InstallButtonState.Install;
				_buttonInstall.Name = "ModuleInstallButton";
				_buttonInstall.ColorButton = ButtonColor.Blue;
			}
		}

		/// <summary>
		/// Returns true when another module on the boat shares this module's MechanicTag. Torpedoes
		/// never count, and a boat with null ModuleSlots returns false.
		/// </summary>
		private bool HasAlreadyThatMechanic(string moduleId)
		{
			if (_submarineItem.ModuleSlots == null)
			{
				return false;
			}

			var submarineItemModules = _consumableModule.GetDefs(_submarineItem);
			var moduleDef = _definitions.ConsumableModuleDefDict[moduleId];
			if (moduleDef.Type == ConsumableModuleType.Torpedo)
			{
				return false;
			}
			
			// Excluding the same id stops a module that is already fitted from matching itself.
			return submarineItemModules.Any(m => m.Id != moduleDef.Id && m.MechanicTag == moduleDef.MechanicTag);
		}

		private void OnDestroy()
		{
			_toggleShowCompatible.onValueChanged.RemoveAllListeners();
			_consumableModule.OnModuleEquiped.Unsubscribe(OnModuleEquiped);
			_consumableModule.OnModuleUnequiped.Unsubscribe(OnModuleUnequiped);
			_consumableModule.OnModuleConsumed.Unsubscribe(OnModuleConsumed);
			_storageModule.OnItemRemoved.Unsubscribe(OnItemRemoved);
		}

		/// <summary>
		/// Returns true when any slot holds this id, whichever slot is currently selected.
		/// </summary>
		private bool IsItemLoaded(SubmarineItem item, string itemId)
		{
			return item.ModuleSlots != null && item.ModuleSlots.Any(id => id == itemId);
		}

		/// <summary>
		/// None on the module side matches any boat. For example, a module with BoatType None and
		/// Faction Axis fits Axis boats of every type.
		/// </summary>
		private bool IsItemCompatible(SubmarineDef submarineDef, ConsumableModuleDef moduleDef)
		{
			return (moduleDef.BoatType == SubmarineType.None || submarineDef.BoatType == moduleDef.BoatType) &&
			       (moduleDef.Faction == SubmarineFaction.None || submarineDef.Faction == moduleDef.Faction);
		}

		/// <summary>
		/// A boat type mismatch is reported before a faction mismatch; the last return is reached
		/// only when both checks pass.
		/// </summary>
		private string GetUncompatibleText(SubmarineDef submarineDef, ConsumableModuleDef moduleDef)
		{
			if (moduleDef.BoatType != SubmarineType.None && submarineDef.BoatType != moduleDef.BoatType)
			{
				return "ModuleTypeUncompatible";
			}
			if (moduleDef.Faction != SubmarineFaction.None && submarineDef.Faction != moduleDef.Faction)
			{
				return "ModuleFractionUncompatible";
			}

			return "ModuleNotImplemented";
		}
		
		/// <summary>
		/// Hides and re-queues every shown item so the rebuild reuses objects instead of
		/// instantiating new ones.
		/// </summary>
		private void ClearItems()
		{
			_activeItems.ForEach(m =>
			{
				m.gameObject.SetActive(false);
				_pool.Enqueue(m);
			});
			_activeItems.Clear();
		}
		
		private void ClearEmptyItems()
		{
			_activeEmptyItems.ForEach(m =>
			{
				m.gameObject.SetActive(false);
				_poolEmpty.Enqueue(m);
			});
			_activeEmptyItems.Clear();
		}

		private void CreatePool()
		{
			for (var i = 0; i < sizePool; i++)
			{
				CreateItem();
			}

			CreateEmptyPool();
		}

		private void CreateEmptyPool()
		{
			for (var i = 0; i < sizeEmptyPool; i++)
			{
				CreateEmptyItem();
			}
		}
		
		/// <summary>
		/// Each new item starts hidden, unselected and queued.
		/// </summary>
		private UiConsumableItem CreateItem()
		{
			var newObject = Instantiate(_itemPrefab, _content);
			newObject.Selected = false;
			newObject.gameObject.SetActive(false);
			_pool.Enqueue(newObject);
			return newObject;
		}
		
		private GameObject CreateEmptyItem()
		{
			var newObject = Instantiate(_emptyPrefab, _content);
			newObject.gameObject.SetActive(false);
			_poolEmpty.Enqueue(newObject);
			return newObject;
		}

		private UiConsumableItem GetItemFromPool()
		{
			if (_pool.Count > 0)
				return _pool.Dequeue();
			
			return CreateItem();
		}
		
		private GameObject GetEmptyItemFromPool()
		{
			if (_poolEmpty.Count > 0)
				return _poolEmpty.Dequeue();
			
			return CreateEmptyItem();
		}
	}
}
