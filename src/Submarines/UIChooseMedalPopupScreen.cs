using System.Linq;
using DG.Tweening;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public partial class UIChooseMedalPopupScreen : MonoBehaviour
	{
		[Dependency]
		private DraviBex.UI.Gui _gui;
		[Dependency]
		private AchievementsModule _achievementsModule;
		[Dependency]
		private DraviBex.SharedLogic.Definitions _definitions;
		[SerializeField]
		private UnityEngine.UI.Button _closeButton;
		[SerializeField]
		private CanvasGroup _canvasGroup;
		[SerializeField]
		private Coffee.UIExtensions.UIEffectCapturedImage _capture;
		[SerializeField]
		private UISelectableElementsGrid _uiSelectableElementsGrid;
		private int _currentSlot;
		private bool _isEmpty;
		private string _currentMedalDefId;

		void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
			_closeButton.onClick.AddListener(OnCloseClicked);
		}

		void OnDestroy()
		{
			_closeButton.onClick.RemoveAllListeners();
		}

		/// <summary>
		/// Keeps the slot being edited, whether it is empty, and its current medal for use in the
		/// click handler.
		/// </summary>
		public void UpdateView(int currentSlot, bool isEmpty, string currentMedalDefId)
		{
			_currentSlot = currentSlot;
			_isEmpty = isEmpty;
			_currentMedalDefId = currentMedalDefId;
			_canvasGroup.interactable = true;
			_capture.gameObject.SetActiveFast(true);

			SetupMedals();
			Debug.Log($"UpdateView : currentSlot: {currentSlot} isEmpty: {isEmpty} currentMedalDefId: {currentMedalDefId}");
		}

		private void SetupMedals()
		{
			// Null entries are dropped, so the count covers only filled slots.
			var equippedAchievements = _achievementsModule.Equipped.Where(a => a != null).ToArray();
			var equippedAchievementsCount = equippedAchievements.Length;
			var unlockedAchievements = _achievementsModule.Unlocked;
			var unlockedAchievementsCount = unlockedAchievements.Length;
			// Equipped medals are listed first, then unlocked ones.
			var itemsCount = equippedAchievementsCount + unlockedAchievementsCount;

			// One extra cell at index 0 is the empty choice that removes the medal from this slot.
			var defs = new UISelectableDef[itemsCount + 1];

			for (var index = 0; index < itemsCount; index++)
			{
				var isEquipped = false;
				string id;
				if (equippedAchievementsCount > index)
				{
					id = equippedAchievements[index].Id;
					isEquipped = true;
				}
				else
				{
					id = unlockedAchievements[index - equippedAchievementsCount].Id;
				}
				var achievementDef = _definitions.AchievementDefDict[id];
                // Medals equipped in other slots are shown but cannot be picked; only this slot's
                // own medal stays interactable.
                var isInteractable = !isEquipped || _currentMedalDefId == id;
                defs[index + 1] = new UISelectableDef
				{
					DefObject = achievementDef,
					isSelected = isEquipped,
					isUnlocked = true,
					isInteractable = isInteractable,
                    isCurrentElement = isEquipped && isInteractable
                };
			}

			// The empty choice is marked selected when no medal is equipped anywhere.
			defs[0] = new UISelectableDef
			{
				DefObject = null,
				isSelected = equippedAchievementsCount == 0,
				isUnlocked = true,
				isInteractable = true,
				isCurrentElement = equippedAchievementsCount == 0
			};

			_uiSelectableElementsGrid.SetupElements(defs,
				(o, b, p) =>
				{
					OnMedalElementClicked(o, b, p);
				}, 1);
		}
		
		void OnCloseClicked()
		{
			_canvasGroup.interactable = false;
			_capture.gameObject.SetActiveFast(false);
			_canvasGroup.transform.DOLocalMoveY(850, 0.2f).OnComplete(() => { _gui.Close(gameObject); });
		}

		void OnMedalElementClicked(string id, bool wasSelected, string previousElement)
		{
			if (!wasSelected)
			{
				return;
			}

			// A null or empty id is the empty choice and unequips the slot if it holds a medal.
			if (global::Utils.IsNullOrEmpty(id))
			{
				if (!_isEmpty)
				{
					Debug.Log($"- UNEQUIP Medal from Slot {_currentSlot} def: {_currentMedalDefId}");
					DraviBex.SharedLogicClient.SharedLogicCommand.AchievementsModule.UnequipAchievement(_currentSlot);	
				}

				// The slot is marked empty so a second click on the empty choice sends no further
				// unequip.
				_isEmpty = true;
				_currentMedalDefId = string.Empty; //avoid multiple remove
			}
			else
			{
				// The cached slot state is updated before the command so later clicks see the new
				// medal.
				_isEmpty = false;
				_currentMedalDefId = id;
				Debug.Log($"+ EQUIP Medal to Slot {_currentSlot} def: {_currentMedalDefId}");
                DraviBex.SharedLogicClient.SharedLogicCommand.AchievementsModule.EquipAchievement(id, _currentSlot);
			}
		}
	}
}
