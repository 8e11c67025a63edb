/*
 * Builds the most detailed boat card. Once the base classes have filled `def`, it adds a
 * description, the ship's ultimate ability (icon, title and formatted text) and physical stats:
 * length, crew, mass and year. Each of the two entry points calls its base first, because every
 * step here reads the `def` set there. Awake hooks only SetBoatStats to locale changes, and
 * OnDestroy removes that handler.
 */
using System;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Defs;
using DraviBex.SharedLogic.Modules;
using S;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public class UiBoatInfoFull : UiBoatInfoSelect
	{
		[SerializeField]
		private TMPro.TextMeshProUGUI _descriptionBoatText;
		[SerializeField]
		private UnityEngine.UI.Image _ultIcon;
		[SerializeField]
		private TMPro.TextMeshProUGUI _ultTitle;
		[SerializeField]
		private TMPro.TextMeshProUGUI _ultDesc;
		[SerializeField]
		private TMPro.TextMeshProUGUI _boatLengthText;
		[SerializeField]
		private TMPro.TextMeshProUGUI _boatCrewText;
		[SerializeField]
		private TMPro.TextMeshProUGUI _boatMassText;
		[SerializeField]
		private TMPro.TextMeshProUGUI _boatYearText;

		protected override void Awake()
		{
			base.Awake();
			// On a locale change only the stats are redrawn; the description and ability text keep
			// their old language until the next Show call.
			_localization.OnChangeLocale += SetBoatStats;
		}

		/// <summary>
		/// Removes the locale handler when the card is destroyed.
		/// </summary>
		protected void OnDestroy()
		{
			_localization.OnChangeLocale -= SetBoatStats;
		}

		public override void ShowDefaultInfoBoat(string itemId)
		{
			base.ShowDefaultInfoBoat(itemId);
			SetText(_descriptionBoatText, _localization.Get("Ships/" + def.Id + "_description"));
			SetUltInfo();
			SetBoatStats();
		}

		public override void ShowStatsInfoBoat(SubmarineItem item)
		{
			base.ShowStatsInfoBoat(item);
			// The item view shows `def.Name` as it is, while the default view localizes the key
			// "Ships/<id>_description".
			SetText(_descriptionBoatText, def.Name);
			SetUltInfo();
			SetBoatStats();
		}

		/// <summary>
		/// Chains three lookups by id: ship def, then the ult module def via ShipDef.UltId, then
		/// the first buff def whose ModuleId matches that module.
		/// </summary>
		private void SetUltInfo()
		{
			ShipDef shipDef = definitions.GetShipDef(def.Id);
			ConsumableModule consumableModule = ContainerHolder.Container.Resolve<ConsumableModule>();
			ConsumableModuleDef ultDef = consumableModule.GetDef(shipDef.UltId);
			ConsumableModuleBuffDef bonus = ContainerHolder.Container.Resolve<Definitions>().ConsumableModuleBuffDefs.Find(a => a.ModuleId == ultDef.Id);
			float bonusValue = 0f;
			if (bonus != null)
			{
				// A fraction becomes a positive percentage, e.g. Value -0.15 becomes -15, then 15.
				bonusValue = bonus.Value * 100f;
				bonusValue = Mathf.Abs(bonusValue);
			}
			// With no buff or a zero value, an empty string goes into the {0} slot of the
			// description.
			string ultBonus = bonusValue > 0f ? bonusValue.ToString() : string.Empty;
			if (_ultIcon)
			{
				var spritesDatabase = ContainerHolder.Container.Resolve<DraviBex.UI.SpritesDatabase>();
				string ultMechanicTag = ultDef.MechanicTag;
				if (ultMechanicTag == "increase_status_chance")
				{
					ultMechanicTag = bonus.Param;
				}
				// The sprite key is "ult_" plus the mechanic tag, or plus the buff's Param for
				// status-chance ults.
				ultMechanicTag = "ult_" + ultMechanicTag;
				_ultIcon.sprite = spritesDatabase.GetSprite(ultMechanicTag);
			}
			SetText(_ultTitle, _localization.Get("special_ability_header") + " " + _localization.Get(shipDef.UltId + "_name"));
			// The localized template receives the bonus as {0} and the ult duration ultDef.Time as
			// {1}.
			string text = string.Format(_localization.Get(shipDef.UltId + "_desc"), ultBonus, ultDef.Time);
			SetText(_ultDesc, text);
		}

		private void SetBoatStats()
		{
			// Length and mass pass through ValueLocalization and are then rounded to two decimals;
			// crew and year are printed as stored.
			SetText(_boatLengthText, Math.Round(ValueLocalization.SetLenght(def.Length), 2).ToString());
			SetText(_boatCrewText, def.Crew.ToString());
			SetText(_boatMassText, Math.Round(ValueLocalization.SetMass(def.Mass), 2).ToString());
			SetText(_boatYearText, def.Year.ToString());
		}
	}
}
