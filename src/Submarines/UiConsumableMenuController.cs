/*
 * Drives the consumable module screen: it shows the active boat's stats, tracks which slot was
 * picked in the select panel, and sends install, swap or remove commands. Start injects
 * dependencies first, then listens for active-submarine changes and slot picks. A slot pick stores
 * the slot index and item and asks the storage panel to list modules for that slot. OnTryToInstall
 * then reads the storage panel's ButtonState and SelectedConsumableId to choose a command.
 * OnDestroy removes both handlers.
 */
using System.Linq;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using S;
using UnityDI;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Submarines
{
	public partial class UiConsumableMenuController : UiMenuBaseController
	{
		[Dependency]
		private SubmarinesModule _submarinesModule;
		[Dependency]
		private DraviBex.SharedLogic.Definitions _definitions;
		[SerializeField]
		private UiSelectConsumablePanel _selectConsumablePanel;
		[SerializeField]
		private UiConsumableStoragePanel _consumableStoragePanel;
		[SerializeField]
		private UiFullBoatInfo _fullBoatInfo;
		/// <summary>
		/// Captured only by Init, which runs on Start and on active-submarine changes;
		/// OnTryToInstall sends its SerialId with every command.
		/// </summary>
		private SubmarineItem _submarineItem;
		/// <summary>
		/// Starts at 0 and is overwritten by both the panel event and SelectConsumableController.
		/// </summary>
		private int _selectedSlotIndex;
		private UiConsumableItem _selectedConsumableItem;

		protected void Start()
		{
			// Injection has to come before the subscriptions below, because they read the injected
			// module.
			ContainerHolder.Container.BuildUp(this);
			
			_submarinesModule.OnChangeSelectedSubmarineIndex.Subscribe(OnChangeActiveSubmarine);
			_selectConsumablePanel.OnSelectItem += OnSelectConsumable;
			
			Init();
		}

		private void Init()
		{
			_submarineItem = _submarinesModule.GetActiveSubmarine();
			_fullBoatInfo.ShowBoatStats(_submarineItem);
			_selectConsumablePanel.SelectConsumable(_selectedSlotIndex);
		}

		private void OnChangeActiveSubmarine(int slotIndex)
		{
			// The select panel is refreshed through SetInfo before Init reads the new active boat
			// and reselects the kept slot index.
			_selectConsumablePanel.SetInfo();
			Init();
		}

		public void AddRandomModules()
		{
			// Int Random.Range excludes its upper bound, so indices run from 1 to Length-1 and
			// amounts from 1 to 9.
			var defs = _definitions.ConsumableModuleDefDict.Select(v => v.Key).ToArray();
			const int rands = 10;
			for (var i = 0;i < rands; i++)
			{
				SharedLogicCommand.ConsumableModule.AddModule(defs[Random.Range(1,defs.Length)], Random.Range(1,10));	
			}
			// The storage list is rebuilt so the added modules appear.
			_consumableStoragePanel.UpdateStorage();
		}

		public void SelectConsumableController(UiConsumableItem item, int slotIndex)
		{
			_selectedSlotIndex = slotIndex;
			_selectConsumablePanel.SelectConsumable(_selectedSlotIndex);
			if (_fullBoatInfo != null && _submarinesModule != null)
			{
				_fullBoatInfo.ShowBoatStats(_submarinesModule.GetActiveSubmarine());
			}
		}

		/// <summary>
		/// Storing the picked item lets the swap branch pass its ItemId as the module being
		/// replaced.
		/// </summary>
		private void OnSelectConsumable(UiConsumableItem item, int slotIndex)
		{
			_selectedSlotIndex = slotIndex;
			_selectedConsumableItem = item;
			_consumableStoragePanel.ShowConsumablesByType(item);
		}
		
		public void OnTryToInstall()
		{
			// The storage panel's SetButtonState sets this for its current selection;
			// RepeatMechanic and Uncompatible reach the default branch and send nothing.
			switch (_consumableStoragePanel.ButtonState)
			{
				case UiConsumableStoragePanel.InstallButtonState.Install:
					// A loaded slot is swapped by passing the slot's current item id and the
					// chosen storage id to ChangeModule; an empty slot is equipped directly.
					if (_selectConsumablePanel.HasSlotLoaded(_selectedSlotIndex))
					{
						SharedLogicCommand.ConsumableModule.ChangeModule(_submarineItem.SerialId, _selectedConsumableItem.ItemId, _consumableStoragePanel.SelectedConsumableId, _selectedSlotIndex);
					}
					else
					{
						SharedLogicCommand.ConsumableModule.EquipModule(_submarineItem.SerialId, _consumableStoragePanel.SelectedConsumableId, _selectedSlotIndex);
					}

					break;
				case UiConsumableStoragePanel.InstallButtonState.TakeOff:
					SharedLogicCommand.ConsumableModule.UnequipModule(_submarineItem.SerialId, _consumableStoragePanel.SelectedConsumableId, _selectedSlotIndex);
					break;
				// Using means the chosen module already sits in some slot of the boat, so a
				// message box is shown instead of a command.
				case UiConsumableStoragePanel.InstallButtonState.Using:
					MessageBoxScreen.Show(new MessageBoxDef
					{
						Caption = _localization.Get("ModuleError"),
						Description = _localization.Get("ModuleErrorFull"),
						ButtonALabel = _localization.Get("OK"),
					});
					break;
				default:
					return;
			}
		}

		private void OnDestroy()
		{
			_submarinesModule.OnChangeSelectedSubmarineIndex.Unsubscribe(OnChangeActiveSubmarine);
			_selectConsumablePanel.OnSelectItem -= OnSelectConsumable;
		}
	}
}
