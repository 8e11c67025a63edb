/*
 * Drives a boat's header panel: icon, localized name, level, class line, faction-colored title
 * parts, premium-tinted name and daily bonus markers. Awake fills the [Dependency] fields through
 * the container, and the Show methods read them. A def id shows level 1 with both markers hidden.
 * An owned item takes its stats, level and daily bonus state from SubmarinesModule. Both paths end
 * by running the shader animation.
 */
using DraviBex.SharedLogic.Defs;
using DraviBex.SharedLogic.Modules;
using S;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UiBoatMainBase : MonoBehaviour
	{
		[Dependency]
		private DraviBex.SharedLogic.Definitions _definitions;
		[Dependency]
		private SubmarinesModule _submarinesModule;
		[Dependency]
		private DraviBex.UI.SpritesDatabase _spritesDatabase;
		[Dependency]
		private DraviBex.Localization.ILocalization _localization;
		[SerializeField]
		private Color _blueColor;
		[SerializeField]
		private Color _redColor;
		[SerializeField]
		private Color _premiumColor;
		[SerializeField]
		private Image _boatImage;
		[SerializeField]
		private Image _boatLevelImage;
		[SerializeField]
		private Image _boatTitlePanel;
		[SerializeField]
		private Image _boatTitleLine;
		[SerializeField]
		private Image _hasImage;
		[SerializeField]
		private Image _noImage;
		[SerializeField]
		private TextMeshProUGUI _boatName;
		[SerializeField]
		private TextMeshProUGUI _boatLevel;
		[SerializeField]
		private TextMeshProUGUI _boatTypeText;
		[SerializeField]
		private ShaderValueInterpolator _interpolator;
		/// <summary>
		/// These hold the last boat shown; `stats` is assigned only on the item path.
		/// </summary>
		private SubmarineDef def;
		private SubmarineStats stats;

		protected virtual void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
		}

		public virtual void ShowMainDefaultBoat(string itemId)
		{
			// A dictionary indexer throws KeyNotFoundException for an id with no def.
			def = _definitions.SubmarineDefDict[itemId];
			SetBoatLevelText(1);
			SetMainInfo(def);
			SetActiveImage(_hasImage, isActive: false);
			SetActiveImage(_noImage, isActive: false);
			Anim();
		}

		public virtual void ShowMainStatsBoat(SubmarineItem item)
		{
			def = _definitions.SubmarineDefDict[item.ItemId];
			stats = _submarinesModule.GetStats(item);
			SetMainInfo(def);
			SetBoatLevelText(_submarinesModule.SubmarineLevel(item));
			// For an owned item exactly one marker is enabled: `_noImage` when the daily bonus is
			// available, otherwise `_hasImage`.
			SetActiveImage(_hasImage, !_submarinesModule.HasSubmarineDailyBonus(item));
			SetActiveImage(_noImage, _submarinesModule.HasSubmarineDailyBonus(item));
			Anim();
		}

		private void SetMainInfo(SubmarineDef def)
		{
			// Enemy2 gets the blue color and every other faction the red one.
			Color factionColor = ((def.Faction == SubmarineFaction.Enemy2) ? _blueColor : _redColor);
			Color nameColor = (def.IsPremium ? _premiumColor : Color.white);
			SetBoatIcon(_spritesDatabase.GetSprite(def.Icon));
			SetBoatNameText(_localization.Get("Ships/" + def.Id));
			SetTextColor(_boatLevel, factionColor);
			// The title panel uses the faction color at 0.4 alpha, whatever alpha was set in the
			// inspector.
			SetImageColor(_boatTitlePanel, factionColor, 0.4f);
			SetTextColor(_boatName, nameColor);
			SetImageColor(_boatLevelImage, nameColor);
			SetImageColor(_boatTitleLine, factionColor);
			SetClassBoatIcon(def.BoatType);
		}

		protected void Anim()
		{
			// The animation runs only when the interpolator's own GameObject is active
			// (activeSelf, not its parents).
			if (_interpolator != null && _interpolator.gameObject.activeSelf)
			{
				_interpolator.DoAnimations();
			}
		}

		private void SetBoatIcon(Sprite sprite)
		{
			if (_boatImage != null)
			{
				_boatImage.sprite = sprite;
			}
		}

		private void SetBoatNameText(string name)
		{
			if (_boatName != null)
			{
				_boatName.text = name;
			}
		}

		private void SetBoatLevelText(int lvl)
		{
			if (_boatLevel != null)
			{
				_boatLevel.text = lvl.ToString();
			}
		}

		protected void SetTextColor(TextMeshProUGUI text, Color color)
		{
			if (text != null)
			{
				text.color = color;
			}
		}

		protected void SetImageColor(Image image, Color color, float alfa = 1f)
		{
			// The alpha argument replaces the color's alpha, so the default of 1 makes the image
			// fully opaque.
			Color newColor = new Color(color.r, color.g, color.b, alfa);
			if (image != null)
			{
				image.color = newColor;
			}
		}

		private void SetBoatTypeText(string type)
		{
			if (_boatTypeText != null)
			{
				_boatTypeText.text = type;
			}
		}

		private void SetClassBoatIcon(SubmarineType type)
		{
			// Uses the same inline sprite rule as the select card: index 3 for Attack, index 5 for
			// any other type.
			int spriteIndex = ((type == SubmarineType.Attack) ? 3 : 5);
			SetBoatTypeText("<sprite index=" + spriteIndex + ">" + _localization.Get(type.ToString()));
		}

		protected void SetActiveImage(Image image, bool isActive)
		{
			if (image != null)
			{
				image.enabled = isActive;
			}
		}
	}
}
