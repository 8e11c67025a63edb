/*
 * A medal cell in a selectable list that can also stand for no medal. SetupElement stores the
 * click callback and reads the wrapper. A null DefObject makes the cell empty; otherwise the
 * cell's AchievementDef supplies the sprite. A click on an unselected cell selects it and then
 * invokes the callback.
 */
using System;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public partial class UIElementSelectableMedal : MonoBehaviour, ISelectableElement
	{
		[Dependency]
		private DraviBex.UI.SpritesDatabase _spritesDatabase;
		[SerializeField]
		private UnityEngine.UI.Button _button;
		[SerializeField]
		private UnityEngine.UI.Image _imageIcon;
		[SerializeField]
		private UnityEngine.UI.Image _imageIconEmpty;
		[SerializeField]
		private UnityEngine.UI.Image _imageSelected;
		private Action<ISelectableElement> _clickAction;
		private AchievementDef _achievementDef;

		/// <summary>
		/// An empty cell reports string.Empty, the same id UIElementMedal passes for an unfilled
		/// slot.
		/// </summary>
		public string DefId => IsEmpty ? string.Empty : _achievementDef.Id;
		public bool IsSelected { get; private set; }
		public bool IsEmpty { get; private set; }

		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);

			_button.onClick.AddListener(OnButtonClicked);
		}

		public void SetupElement(Action<ISelectableElement> clickAction, UISelectableDef elementDefWrapper)
		{
			_clickAction = clickAction;

			// This branch leaves the button's interactable state and the highlight alpha as they
			// were.
			if (elementDefWrapper.DefObject == null)
			{
				IsEmpty = true;
				_imageIconEmpty.enabled = true;
				_imageIcon.enabled = false;

				Select(elementDefWrapper.isSelected);
				return;
			}

			_achievementDef = elementDefWrapper.DefObject as AchievementDef;

			_button.interactable = elementDefWrapper.isInteractable;
			_imageIconEmpty.enabled = false;
			_imageIcon.enabled = true;
			_imageIcon.sprite = _spritesDatabase.GetSprite(_achievementDef.Sprite);
			
			Select(elementDefWrapper.isSelected);

			
			// Keeps the highlight's RGB and sets its alpha to 1 for interactable cells or 0.2 for
			// the rest.
			var colorSelected = (elementDefWrapper.isInteractable 
				? new Color(_imageSelected.color.r, _imageSelected.color.g, _imageSelected.color.b, 1f) 
				: new Color(_imageSelected.color.r, _imageSelected.color.g, _imageSelected.color.b, 0.2f));
			_imageSelected.color = colorSelected;

			IsEmpty = false;
		}

		public void Select(bool selected)
		{
			IsSelected = selected;
			_imageSelected.enabled = selected;
		}

		private void OnButtonClicked()
		{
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
