/*
 * An avatar cell in a selectable list. SetupElement stores the click callback, takes the
 * PlayerAvatarDef from the wrapper's DefObject, shows its sprite and applies the initial
 * selection. A click on an unselected cell marks it selected before invoking the callback, so the
 * callback already sees IsSelected as true.
 */
using System;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public partial class UIElementSelectableAvatar : MonoBehaviour, ISelectableElement
	{
		[Dependency]
		private DraviBex.UI.SpritesDatabase _spritesDatabase;
		[SerializeField]
		private UnityEngine.UI.Button _button;
		[SerializeField]
		private UnityEngine.UI.Image _imageIcon;
		[SerializeField]
		private UnityEngine.UI.Image _imageSelected;
		private Action<ISelectableElement> _clickAction;
		private PlayerAvatarDef _avatarDef;

		public string DefId => _avatarDef.Id;
		public bool IsSelected { get; private set; }

		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);

			_button.onClick.AddListener(OnButtonClicked);
		}

		public void SetupElement(Action<ISelectableElement> clickAction, UISelectableDef elementDefWrapper)
		{
			_clickAction = clickAction;
			_avatarDef = elementDefWrapper.DefObject as PlayerAvatarDef;

			_button.interactable = elementDefWrapper.isInteractable;
			_imageIcon.sprite = _spritesDatabase.GetSprite(_avatarDef.Id);
			Select(elementDefWrapper.isSelected);
		}

		public void Select(bool selected)
		{
			IsSelected = selected;
			_imageSelected.enabled = selected;
		}

		private void OnButtonClicked()
		{
			// A click on an already selected cell does nothing, so the callback fires only when
			// the cell changes to selected.
			if (IsSelected)
			{
				return;
			}

			Select(true);
			_clickAction(this);
		}

		private void OnDestroy()
		{
			_button.onClick.RemoveAllListeners();
		}
	}
}
