/*
 * Fills a submarine row with its icon, localized name and level, and lets callers restyle the text
 * and tint the icon. Services are resolved from the container on each SetData call, and every
 * widget or missing service is checked before use.
 */
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UiSubmarineItemView : MonoBehaviour
	{
		[SerializeField]
		private Image _icon;
		[SerializeField]
		private TextMeshProUGUI _name;
		[SerializeField]
		private TextMeshProUGUI _level;

		public void SetData(SubmarineDef def, int level)
		{
			var spritesDatabase = ContainerHolder.Container.Resolve<SpritesDatabase>();
			var localization = ContainerHolder.Container.Resolve<DraviBex.Localization.ILocalization>();
			if (_icon != null && spritesDatabase != null)
			{
				_icon.sprite = spritesDatabase.GetSprite(def.Icon);
			}
			if (_name != null && localization!=null)
			{
				// The localization key is "Ships/" followed by the definition's Id.
				_name.text = localization.Get("Ships/"+def.Id);
			}

			// A level of 0 leaves the level text as it was.
			if (_level != null && level != 0)
			{
				_level.text = level.ToString();
			}
		}

		public void SetColorAndFont(bool isPlayer, Color color)
		{
			// Applies the same weight and color to the name and level, bold for the player's own
			// row.
			SetTextFontAndColor(_name, isPlayer, color);
			SetTextFontAndColor(_level, isPlayer, color);
		}
		protected void SetTextFontAndColor(TextMeshProUGUI text, bool isPlayer, Color color)
		{
			if (text != null)
			{
				text.fontStyle = isPlayer ? FontStyles.Bold : FontStyles.Normal;
				text.color = color;
			}
		}

		/// <summary>
		/// The overload below tints only the icon through this virtual method, so subclasses can
		/// change how tinting is applied.
		/// </summary>
		protected virtual void SetColorImage(Image image, Color color)
		{
			if (image != null)
			{
				image.color = color;
			}
		}

		public void SetColorImage(Color color) => SetColorImage(_icon, color);
	}
}
