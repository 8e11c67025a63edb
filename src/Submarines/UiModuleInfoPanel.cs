/*
 * Fills a detail panel for one consumable module with its name, tier sprite, icon, faction
 * background and localized description, or shows a no-items text. For torpedo items, damage, range
 * and speed lines come from a projectile def looked up through a resolved PseudoSharedLogic. For
 * other items, duration and buff percentage are inserted into the localized description template.
 * Showing a module also sets the emblem on the first ShipBase found in the scene, and disabling
 * the panel restores it. Serialized view fields are null-checked before use.
 */
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UiModuleInfoPanel : MonoBehaviour
	{
		[Dependency]
		private Definitions _definitions;
		[Dependency]
		private DraviBex.Localization.ILocalization _localization;
		[Dependency]
		private DraviBex.UI.SpritesDatabase _spritesDatabase;
		[SerializeField]
		private Image _tierImage;
		[SerializeField]
		private Image _image;
		[SerializeField]
		private Image _backImage;
		[SerializeField]
		private Sprite[] _backStateImage;
		[SerializeField]
		private TextMeshProUGUI _noText;
		[SerializeField]
		private TextMeshProUGUI _descriptionText;
		[SerializeField]
		private TextMeshProUGUI _nameText;

		/// <summary>
		/// Turns a buff multiplier into a whole percentage.
		/// </summary>
		private const float PERCENT_MULT = 100;
		
		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
			// Starts hidden so nothing shows before the first selection.
			ClearInfoModule();
		}
		
		public void ClearInfoModule()
		{
			if(_tierImage != null)
				_tierImage.gameObject.SetActive(false);
			SetDescription(string.Empty);
			SetName(string.Empty);
			if (_image != null)
				_image.enabled = false;
			if (_backImage != null)
				_backImage.enabled = false;
		}
		
		public void SetInfoModule(UiConsumableItem item)
		{
			if (_noText != null)
				_noText.gameObject.SetActive(false);

			var def = _definitions.ConsumableModuleDefDict[item.ItemId];
			var projectileDesc = "";
			// For non-torpedo items this is replaced by a formatted version below.
			var description = _localization.Get(def.Id + "_description");

			var time = "";
			var percent = "";

			if (item.State == ConsumableItemState.Torpedo)
			{
				var sharedLogic = ContainerHolder.Container.Resolve<PseudoSharedLogic>();
				var defs = sharedLogic.Defs;
				var projectileDef = defs.GetProjectileDef(def.Id);
				if (projectileDef != null)
				{
					// Range is shown as twice FireRange, rounded; speed is rounded, and damage is
					// printed as stored.
					projectileDesc = _localization.Get("torpedoDamageDescription") + ": " + projectileDef.Damage + "\n" +
										  _localization.Get("torpedoRangeDescription") + ": " + Mathf.RoundToInt(projectileDef.FireRange * 2) + "\n" +
										  _localization.Get("torpedoSpeedDescription") + ": " + Mathf.RoundToInt(projectileDef.Speed);
				}
			}
			else
			{
				// A zero time leaves the {0} placeholder empty.
				if (def.Time != 0)
				{
					time = def.Time.ToString();
				}

				var buffDef = _definitions.ConsumableModuleBuffDefs.Find(a => a.ModuleId == def.Id);
				if (buffDef != null)
				{
					// A multiplier of 1 or more shows only the increase, so 1.25 gives 125 and
					// then "25". Below 1 the value is shown as is, so 0.3 gives "30".
					var percentValue = Mathf.RoundToInt(buffDef.Value * PERCENT_MULT);
					percent = percentValue >= PERCENT_MULT ? (percentValue - PERCENT_MULT).ToString() : percentValue.ToString();
				}

				// Time fills {0} and the percentage fills {1} in the localized template.
				description = string.Format(_localization.Get(def.Id + "_description"), time, percent);
			}

			// For non-torpedo items projectileDesc is empty, so the text starts with a blank line.
			SetDescription($"{projectileDesc}\n{description}");
			SetName(_localization.Get(def.Id));
			SetStars(def.Tier);
			SetImage(item.Icon);
			SetBack(item.Faction);

			// Previews the module's emblem on the scene's ship; OnDisable undoes this through
			// RestoreEmblem.
			var ship = FindObjectOfType<ShipBase>();
			if (ship != null)
			{
				ship.SetShipEmblem(item.ItemId);
			}
		}

		public void SetNoDescription(UiConsumableItem item)
		{
			if (_noText != null)
			{
				_noText.gameObject.SetActive(true);
				// The key is "No" followed by the slot type's name.
				_noText.text = _localization.Get("No" + item.SlotType);
			}
		}

		private void OnDisable()
		{
			var ship = FindObjectOfType<ShipBase>();
			if (ship != null)
			{
				ship.RestoreEmblem();
			}
		}

		private void SetDescription(string description)
		{
			if (_descriptionText != null)
			{
				_descriptionText.text = description;
			}
		}
		
		private void SetName(string name)
		{
			if (_nameText != null)
			{
				_nameText.text = name;
			}
		}
		
		private void SetImage(Sprite image)
		{
			if (_image != null)
			{
				_image.enabled = true;
				_image.sprite = image;
			}
		}
		
		private void SetStars(int count)
		{
			if (_tierImage != null)
			{
				_tierImage.gameObject.SetActive(true);
				// The sprite is looked up as "rar_" followed by the tier number.
				_tierImage.sprite = _spritesDatabase.GetSprite($"rar_{count}");
			}
		}

		private void SetBack(SubmarineFaction fraction)
		{
			if (_backImage == null || _backStateImage == null) return;

			_backImage.enabled = true;

			// Axis uses element 1 and Allies uses element 2, and element 0 is not read here. Any
			// other faction hides the background, and a null element keeps the previous sprite.
			switch (fraction)
			{
				case SubmarineFaction.Axis:
					if (_backStateImage[1] != null)
						_backImage.sprite = _backStateImage[1];
					break;
				case SubmarineFaction.Allies:
					if (_backStateImage[2] != null)
						_backImage.sprite = _backStateImage[2];
					break;
				default:
					_backImage.enabled = false;
					break;
			}
		}
	}
}
