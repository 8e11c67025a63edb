using System.Linq;
using DG.Tweening;
using DraviBex.ChatCommon;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public partial class UIChangeNamePopupScreen : MonoBehaviour
	{
		[Dependency]
		private DraviBex.UI.Gui _gui;
		[Dependency]
		private PlayerIdentity _playerIdentityModule;
		[Dependency]
		private PlayerTitlesModule _titlesModule;
		[Dependency]
		private DraviBex.Localization.ILocalization _localization;
		[Dependency]
		private BadWordFilter.IBadWordFilter _badWordFilter;
		[SerializeField]
		private UnityEngine.UI.Button _applyChangeNameButton;
		[SerializeField]
		private UnityEngine.UI.Button _closeButton;
		[SerializeField]
		private UnityEngine.UI.InputField _inputField;
		[SerializeField]
		private CanvasGroup _canvasGroup;
		[SerializeField]
		private CanvasGroup _applyChangeNameCG;
		[SerializeField]
		private Coffee.UIExtensions.UIEffectCapturedImage _capture;
		[SerializeField]
		private UISelectableElementsGrid _uiSelectableElementsGrid;
		[SerializeField]
		private UIColorButtonPrice _uiColorButtonPrice;
		[SerializeField]
		private TMPro.TextMeshProUGUI _textFreeFirstTime;
		[SerializeField]
		private TMPro.TextMeshProUGUI _textInputHelper;
		private bool paid;

		void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
			_applyChangeNameButton.onClick.AddListener(OnNameChangeApplyClicked);
			_closeButton.onClick.AddListener(OnCloseClicked);
		}

		void OnDestroy()
		{
			_applyChangeNameButton.onClick.RemoveAllListeners();
			_inputField.onValueChanged.RemoveAllListeners();
			_closeButton.onClick.RemoveAllListeners();
		}

		public void UpdateView()
		{
			_canvasGroup.interactable = true;
			_capture.gameObject.SetActiveFast(true);

			_inputField.text = _playerIdentityModule.PlayerName;
			// The listener is added on every UpdateView and removed only in OnDestroy, so
			// reopening the popup adds it again.
			_inputField.onValueChanged.AddListener(OnInputFieldValueChanged);

			SetupTitles();
			
			// Runs validation once with the current name so the button starts in the disabled
			// state.
			OnInputFieldValueChanged("");
			UpdateNameChangePrice();
		}

		/// <summary>
		/// Unlocked titles come first and locked titles after them, so any index past the unlocked
		/// count maps into the locked array.
		/// </summary>
		void SetupTitles()
		{
			var equippedTitle = _titlesModule.Title;
			var unlockedTitles = _titlesModule.GetUnlockedTitles().ToArray();
			var unlockedTitlesCount = unlockedTitles.Length;
			var lockedTitles = _titlesModule.GetLockedTitles().ToArray();
			var lockedTitlesCount = lockedTitles.Length;
			var titlesCount = lockedTitlesCount + unlockedTitlesCount;

			var defs = new UISelectableDef[titlesCount];
			
			for (var index = 0; index < titlesCount; index++)
			{
				var isLocked = false;
				var isEquipped = false;

				PlayerTitleDef title;
				if (unlockedTitlesCount > index)
				{
					title = unlockedTitles[index];
					if (equippedTitle != null && title.Id == equippedTitle.Id)
					{
						isEquipped = true;
					}
				}
				else
				{
					isLocked = true;
					title = lockedTitles[index - unlockedTitlesCount];
				}

				defs[index] = new UISelectableDef
				{
					DefObject = title,
					isSelected = isEquipped,
					isUnlocked = !isLocked,
					isInteractable = true,
					isCurrentElement = isEquipped
				};
			}

			_uiSelectableElementsGrid.SetupElements(defs,
				(o, b, p) =>
				{
					OnTitleElementClicked(o, b, p);
				}, 0);
		}

		void UpdateNameChangePrice()
		{
			var priceDef = _playerIdentityModule.GetChangeNamePriceDef();
			// A price of zero means the rename is free, which shows the free first time text and a
			// green button.
			paid = priceDef.CurrencyAmount > 0;
			_uiColorButtonPrice.SetPrice(priceDef);
			_textFreeFirstTime.text = paid ? "" : _localization.Get("ui_profile_changeNameFreeFirstTime");
			// Validation runs again because the button color depends on the paid flag.
			OnInputFieldValueChanged("");
		}

		void OnTitleElementClicked(string id, bool wasSelected, string previousElement)
		{
			// A selected title is equipped; deselecting the title removes the current title.
			if (wasSelected)
			{
				DraviBex.SharedLogicClient.SharedLogicCommand.PlayerTitlesModule.SetTitle(id);	
			}
			else
			{
				DraviBex.SharedLogicClient.SharedLogicCommand.PlayerTitlesModule.RemoveCurrentTitle();	
			}
		}

		void OnNameChangeApplyClicked()
		{
			// The button is turned off right after sending so the same name cannot be sent twice
			// while the request is pending.
			if (_inputField.text != _playerIdentityModule.PlayerName)
			{
				_applyChangeNameButton.interactable = false;
				DraviBex.SharedLogicClient.SharedLogicCommand.PlayerIdentity.SetPlayerName(_inputField.text);
				UpdateNameChangePrice();
			}
		}

		void OnCloseClicked()
		{
			_canvasGroup.interactable = false;
			_capture.gameObject.SetActiveFast(false);
			// The popup slides away first and is closed only when the tween finishes; input is
			// blocked during the slide.
			_canvasGroup.transform.DOLocalMoveY(850, 0.2f).OnComplete(() => { _gui.Close(gameObject); });
		}

		void OnInputFieldValueChanged(string arg0)
		{
			var nameChanged = !_inputField.text.Equals(_playerIdentityModule.PlayerName);
			// Names of 20 or more characters are rejected, so 19 is the longest allowed.
			var isCorrectSize = _inputField.text.Length < 20;
			var isValidName = true;
			var reasonFilter = "";

			if (isCorrectSize && isCorrectSize)
			{
				var playerName = _inputField.text;
				// Any filter entry with a nonzero count rejects the name, and its key picks the
				// localized reason text.
				var filter = _badWordFilter.Filter(ref playerName, SystemLanguage.English);
				foreach (var keyValuePair in filter)
				{
					if (keyValuePair.Value != 0)
					{
						isValidName = false;
						var reason = keyValuePair.Key;
						reasonFilter = _localization.Get("ui_profile_" + reason);
						break;
					}
				}
			}

			var validationIsPassed = nameChanged && isCorrectSize && isValidName;
			// The helper text shows only after the player has typed something different from the
			// current name.
			_textInputHelper.enabled = !validationIsPassed && nameChanged;
			_textInputHelper.text = !isCorrectSize ? _localization.Get("ui_profile_nameIsTooLong") : !isValidName ? reasonFilter : "";
			_applyChangeNameButton.interactable = validationIsPassed;
			_uiColorButtonPrice.SetView(!validationIsPassed ? ButtonColor.DISABLED : paid ? ButtonColor.RED : ButtonColor.GREEN);
			_applyChangeNameCG.alpha = validationIsPassed ? 1 : 0.45f;
		}
	}
}
