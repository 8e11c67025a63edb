/*
 * A player-title cell in a selectable list. SetupElement shows the localized title name, locks the
 * cell when the title is not unlocked and applies the initial selection. Select swaps the selected
 * and unselected images, bolds the name and tints the wide background. Unlike the avatar and medal
 * cells, a click toggles the selection and invokes the callback whether the cell ends up selected
 * or not.
 */
using System;
using I2.Loc;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public partial class UIElementSelectableTitle : MonoBehaviour, ISelectableElement
	{
		[Dependency]
		private DraviBex.Localization.ILocalization _localization;
		[SerializeField]
		private UnityEngine.UI.Button _button;
		[SerializeField]
		private TMPro.TextMeshProUGUI _textTitleName;
		[SerializeField]
		private UnityEngine.UI.Image _imageSelected;
		[SerializeField]
		private UnityEngine.UI.Image _imageUnSelected;
		[SerializeField]
		private UnityEngine.UI.Image _bgWide;
		private Action<ISelectableElement> _clickAction;
		private PlayerTitleDef _playerTitileDef;
		private bool _isLocked;

		public bool IsSelected { get; private set; }
		public string DefId { get { return _playerTitileDef.Id; } }

		public void SetupElement(Action<ISelectableElement> clickAction, UISelectableDef elementDefWrapper)
		{
			_clickAction = clickAction;

			_playerTitileDef = elementDefWrapper.DefObject as PlayerTitleDef;
			_isLocked = !elementDefWrapper.isUnlocked;

			_textTitleName.text = _localization.Get(_playerTitileDef.Id);

			// A locked title can never be clicked, whatever the wrapper's interactable flag says.
			_button.interactable = !_isLocked && elementDefWrapper.isInteractable;
			Select(elementDefWrapper.isSelected);

			// Locked titles draw the name and the unselected image at alpha 0.25. Select leaves
			// these alphas unchanged, so they persist across selection changes.
			var alhpa = _isLocked ? 0.25f : 1.0f;
			_textTitleName.alpha = alhpa;
			_imageUnSelected.color = new Color(_imageUnSelected.color.r, _imageUnSelected.color.g, _imageUnSelected.color.b, alhpa);
		}

		public void Select(bool selected)
		{
			IsSelected = selected;
			_imageSelected.enabled = selected;
			_imageUnSelected.enabled = !selected;
			_textTitleName.fontStyle = selected ? TMPro.FontStyles.Bold : TMPro.FontStyles.Normal;
			_bgWide.color = selected
				? new Color(1f, 1f, 1f, 0.4f)
				: new Color(0.058f, 0.125f, 0.2f, 0.65f);
		}

		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);

			_button.onClick.AddListener(OnClick);
		}

		private void OnDestroy()
		{
			_button.onClick.RemoveAllListeners();
		}

		private void OnClick()
		{
			Select(!IsSelected);
			_clickAction(this);
		}
	}
}
