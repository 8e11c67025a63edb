/*
 * A Unity UI button whose look comes from a color key and a press state, and whose label is a
 * localized string that can carry a TextMeshPro sprite tag in front. Awake injects dependencies
 * and subscribes to locale changes. It then applies the serialized color, and if a localizer
 * component is attached it takes that component's key and icon and disables it, so this class
 * writes the text. Pointer down and up move the state between Normal, Pressed and Active. The
 * click event fires only when the pointer is released over the button. OnDestroy drops the locale
 * subscription and the click listeners.
 */
using DraviBex.Localization;
using System;
using System.Collections.Generic;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Submarines
{
	[RequireComponent(typeof(Button))]
	public partial class UIColorButton : UiButton
	{
		/// <summary>
		/// Inspector table from color key to background sprite and four gradient colors; List.Find
		/// uses the first entry with a matching key.
		/// </summary>
		[SerializeField]
		private List<ButtonColorType> buttonColorType;
		[SerializeField]
		private ButtonColor color;
		[SerializeField]
		private Image _bg;
		[SerializeField]
		private Coffee.UIExtensions.UIGradient _gradient;
		[SerializeField]
		private TextMeshProUGUI _name;
		[SerializeField]
		private LocalizeTextmeshProUGUI _keyLocalize;
		[Dependency]
		private LocalizationData _localizationData;
		/// <summary>
		/// Runtime color; the serialized color field is copied into it through ColorButton in
		/// Awake.
		/// </summary>
		private ButtonColor _color;
		private ButtonState _state;
		/// <summary>
		/// Raw key kept so UpdateName can localize it again when the locale changes.
		/// </summary>
		private string _nameNotLocalized;
		private string _iconIndex;
		private bool _isPointerInside;

		public UIColorButton()
		{
			buttonColorType = new List<ButtonColorType>();
		}

		public ButtonState State
		{
			get
			{
				return _state;
			}
			set
			{
				_state = value;
				UpdateState();
			}
		}
		protected virtual void UpdateState ()
		{
		}

		public ButtonColor ColorButton
		{
			get { return _color; }
			set 
			{
				_color = value;
				UpdateColor ();
			}
		}
		protected virtual void UpdateColor ()
		{
			// With no matching entry or no background image nothing changes; the gradient is set
			// only after the sprite, and only when a gradient component is assigned.
			ButtonColorType bct = buttonColorType.Find (a => a.colorName == ColorButton);
			if (bct == null) {
				return;
			}
			if (_bg == null) {
				return;
			}
			_bg.sprite = bct.bg;
			if (_gradient == null) {
				return;
			}
			_gradient.color1 = bct.color1;
			_gradient.color2 = bct.color2;
			_gradient.color3 = bct.color3;
			_gradient.color4 = bct.color4;
		}

		public string Name {
			set {
				// Resolved here so a name can be set before Awake has injected the dependency.
				if (_localizationData == null) {
					_localizationData = ContainerHolder.Container.Resolve<LocalizationData> ();
				}
				_nameNotLocalized = value;
				// Shared builder reset before reuse; with icon "3" and a key localized to "Buy"
				// the label becomes "<sprite index=3> Buy".
				StringCache.builder.Length = 0;
				if (!string.IsNullOrEmpty (_iconIndex)) {
					StringCache.builder.AppendFormat ("<sprite index={0}> {1}", _iconIndex, _localizationData.Get (value));
				} else {
					StringCache.builder.Append (_localizationData.Get (value));
				}
				_name.SetText (StringCache.builder);
			}
		}

		public string Icon {
			set {
				_iconIndex = value;
				UpdateName ();
			}
		}

		/// <summary>
		/// Subscribed to locale changes; re-sends the stored key through Name so the text is
		/// localized again.
		/// </summary>
		protected void UpdateName () {
			if (_name == null) {
				return;
			}
			Name = _nameNotLocalized;
		}
		public bool IsDisabled
		{
			get
			{
				// Reads the Button's interactable flag, not State, so only Disable and Enable
				// change this.
				return !_button.interactable;
			}
		}
		public bool IsActive
		{
			get
			{
				return State == ButtonState.Active;
			}
		}
		public void Disable()
		{
			State = ButtonState.Disabled;
			_button.interactable = false;
		}
		public void Enable()
		{
			State = ButtonState.Normal;
			_button.interactable = true;
		}

		protected override void Awake ()
		{
			base.Awake ();
			ContainerHolder.Container.BuildUp(this);
			// Needs the injection on the line above, otherwise the dependency is still null.
			_localizationData.OnChangeLocale += UpdateName;
			ColorButton = color;
			if (_keyLocalize != null) {
				// Written to the field rather than through Icon, so the label is built once, by
				// the Name assignment below.
				_iconIndex = _keyLocalize.Icon;
				Name = _keyLocalize.Key;
				_keyLocalize.enabled = false;
			}
		}

		protected virtual void OnEnable()
		{
			UpdateState();
			UpdateColor();
		}

		protected virtual void OnDisable()
		{
			// An interactable button left Pressed or Active goes back to Normal; a disabled one
			// keeps its Disabled state.
			if (!IsDisabled)
			{
				State = ButtonState.Normal;
			}
		}

		protected virtual void OnDestroy()
		{
			_button.onClick.RemoveAllListeners();
			_localizationData.OnChangeLocale -= UpdateName;
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			base.OnPointerDown(eventData);
			// Disabled or already Active buttons ignore presses, so an Active button stays Active.
			if (IsDisabled || IsActive)
			{
				return;
			}
			State = ButtonState.Pressed;
		}

		public override void OnPointerEnter(PointerEventData eventData)
		{
			base.OnPointerEnter (eventData);
			_isPointerInside = true;
		}

		public override void OnPointerExit(PointerEventData eventData)
		{
			base.OnPointerExit (eventData);
			_isPointerInside = false;
		}
		public override void OnPointerUp(PointerEventData eventData)
		{
			base.OnPointerUp(eventData);
			if (IsDisabled || IsActive)
			{
				return;
			}
			// Releasing outside the button cancels the press back to Normal without raising the
			// click.
			if (_isPointerInside)
			{
				State = ButtonState.Active;
				if (OnClickEvent != null)
				{
					OnClickEvent();
				}
			}
			else
			{
				State = ButtonState.Normal;
			}
		}

		public virtual void SetView (ButtonColor color) {
			ColorButton = color;
		}
		public virtual void SetView (ButtonColor color, string name) {
			SetView (color);
			Name = name;
		}

		[Serializable]
		private partial class ButtonColorType
		{
			public ButtonColor colorName;
			public Sprite bg;
			public Color color1;
			public Color color2;
			public Color color3;
			public Color color4;
		}
	}
}
