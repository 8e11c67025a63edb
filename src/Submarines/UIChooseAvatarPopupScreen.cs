using System;
using System.Linq;
using DG.Tweening;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UIChooseAvatarPopupScreen : MonoBehaviour
	{
		[Dependency]
		private DraviBex.UI.Gui _gui;
		[Dependency]
		private DraviBex.SharedLogic.Modules.PlayerIdentity _playerIdentity;
		[SerializeField]
		private Button _closeButton;
		[SerializeField]
		private CanvasGroup _canvasGroup;
		[SerializeField]
		private Coffee.UIExtensions.UIEffectCapturedImage _capture;
		[SerializeField]
		private UISelectableElementsGrid _uiSelectableElementsGrid;

		void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
			_closeButton.onClick.AddListener(OnCloseClicked);
		}

		void OnDestroy()
		{
			_closeButton.onClick.RemoveAllListeners();
		}

		public void UpdateView()
		{
			_canvasGroup.interactable = true;
			_capture.gameObject.SetActiveFast(true);

			Setup();
		}

		void Setup()
		{
			// Only unlocked avatars are listed; the equipped one is matched by id with case
			// ignored.
			var activeAvatar = _playerIdentity.Avatar;
			var unlockedAvatars = _playerIdentity.GetUnlockedAvatars().ToArray();
			var unlockedAvatarsCount = unlockedAvatars.Length;
			
			var defs = new UISelectableDef[unlockedAvatarsCount];

			for (var index = 0; index < unlockedAvatarsCount; index++)
			{
				var avatarDef = unlockedAvatars[index];
				var isEquipped = activeAvatar != null && activeAvatar.Id.Equals(avatarDef.Id, StringComparison.CurrentCultureIgnoreCase);
				defs[index] = new UISelectableDef
				{
					DefObject = avatarDef,
					isSelected = isEquipped,
					isUnlocked = true,
					isInteractable = true,
					isCurrentElement = isEquipped
				};
			}
			_uiSelectableElementsGrid.SetupElements(defs,
				(o, b, p) =>
				{
					OnAvatarElementClicked(o, b, p);
				});
		}

		void OnCloseClicked()
		{
			_canvasGroup.interactable = false;
			_capture.gameObject.SetActiveFast(false);
			_canvasGroup.transform.DOLocalMoveY(850, 0.2f).OnComplete(() => { _gui.Close(gameObject); });
		}

		void OnAvatarElementClicked(string id, bool wasSelected, string previousElement)
		{
			// Clicks that deselect an avatar do nothing, so one avatar always stays equipped.
			if (wasSelected)
			{
				DraviBex.SharedLogicClient.SharedLogicCommand.PlayerIdentity.EquipAvatar(id);
			}
		}
	}
}
