/*
 * Shows upgrade stats. ShowStatsInfoBoat first resets every stat panel's text to the default
 * color, then writes sonar radius, reload speed and both weapon values; each weapon value is the
 * stat multiplied by the firepower of its turret weapon. The public delta setters show a value
 * with a " + delta" suffix and tint their panel with the change color. That tint stays until the
 * next ShowStatsInfoBoat call resets it.
 */
using System;
using DraviBex.SharedLogic.Defs;
using S;
using TMPro;
using UnityEngine;

namespace Submarines
{
	public partial class UiBoatInfoUpgrade : UiBoatInfoModules
	{
		[SerializeField]
		private Color defaultColor;
		[SerializeField]
		private Color changeColor;
		[SerializeField]
		private TextMeshProUGUI _sonarRadiusText;
		[SerializeField]
		private TextMeshProUGUI _reloadSpeedText;
		[SerializeField]
		private TextMeshProUGUI _mainWeaponText;
		[SerializeField]
		private TextMeshProUGUI _secondWeaponText;
		[SerializeField]
		private TextMeshProUGUI _healthText;
		[SerializeField]
		private TextMeshProUGUI _speedText;
		[SerializeField]
		private GameObject _mainWeaponPanel;
		[SerializeField]
		private GameObject _secondWeaponPanel;
		[SerializeField]
		private GameObject _healthPanel;
		[SerializeField]
		private GameObject _speedPanel;

		public UiBoatInfoUpgrade()
		{
			// These are defaults only; values saved in the inspector replace them.
			defaultColor = Color.white;
			changeColor = Color.green;
		}

		public override void ShowStatsInfoBoat(SubmarineItem item)
		{
			base.ShowStatsInfoBoat(item);
			// The reset must come before the writes, otherwise tints from an earlier delta call
			// would carry over to the new boat.
			SetDefoultColor();
			ShipDef shipDef = definitions.GetShipDef(def.Id);
			string[] turretWeaponIds = shipDef.TurretWeaponIds;
			SetText(_sonarRadiusText, Math.Round(stats.SonarRadius, 2).ToString());
			SetText(_reloadSpeedText, Math.Round(stats.TorpedoReloadSpeed, 2).ToString());
			// Turret index 0 feeds the main weapon and index 1 the second, so the ship def needs
			// at least two turret ids; e.g. MainWeapon 1.2 × firepower 50 gives "60".
			SetText(_mainWeaponText, Math.Round(stats.MainWeapon * Utilities.CalculateShipFirepowerForItem(turretWeaponIds[0]), 2).ToString());
			SetText(_secondWeaponText, Math.Round(stats.SecondWeapon * Utilities.CalculateShipFirepowerForItem(turretWeaponIds[1]), 2).ToString());
		}

		private TextMeshProUGUI[] GetTextComponents(GameObject obj)
		{
			// Without the includeInactive argument, text under inactive child objects is not
			// returned and so is not recolored.
			return obj.GetComponentsInChildren<TextMeshProUGUI>();
		}

		private void SetColorText(GameObject obj, Color color)
		{
			TextMeshProUGUI[] textComponents = GetTextComponents(obj);
			foreach (TextMeshProUGUI textMeshProUGUI in textComponents)
			{
				textMeshProUGUI.color = color;
			}
		}

		private void SetDefoultColor()
		{
			if (_mainWeaponPanel != null)
			{
				SetColorText(_mainWeaponPanel, defaultColor);
			}
			if (_secondWeaponPanel != null)
			{
				SetColorText(_secondWeaponPanel, defaultColor);
			}
			if (_healthPanel != null)
			{
				SetColorText(_healthPanel, defaultColor);
			}
			if (_speedPanel != null)
			{
				SetColorText(_speedPanel, defaultColor);
			}
		}

		public void SetHealthTextDelta(float health, float deltaHealth)
		{
			// A delta of zero or less adds no suffix; e.g. health 120.4 with delta 15.6 gives "120
			// + 16".
			string text = ((deltaHealth > 0f) ? (" + " + Mathf.RoundToInt(deltaHealth)) : "");
			if (_healthText != null)
			{
				_healthText.text = Mathf.RoundToInt(health) + text;
			}
			if (_healthPanel != null)
			{
				// The panel gets the change color even when the delta is not positive.
				SetColorText(_healthPanel, changeColor);
			}
		}

		public void SetSpeedTextDelta(float speed, float deltaSpeed)
		{
			string text = ((deltaSpeed > 0f) ? (" + " + Mathf.RoundToInt(deltaSpeed)) : "");
			if (_speedText != null)
			{
				_speedText.text = Mathf.RoundToInt(speed) + text;
			}
			if (_speedPanel != null)
			{
				SetColorText(_speedPanel, changeColor);
			}
		}

		public void SetMainWeaponTextDelta(float mainWeapon, float deltaMainWeapon)
		{
			ShipDef shipDef = definitions.GetShipDef(def.Id);
			string[] turretWeaponIds = shipDef.TurretWeaponIds;
			// The delta is scaled by the same turret firepower but rounded to a whole number,
			// while the base value keeps two decimals; e.g. 1.5 and 0.25 with firepower 40 give
			// "60 + 10".
			string text = ((deltaMainWeapon > 0f) ? (" + " + Math.Round(deltaMainWeapon * Utilities.CalculateShipFirepowerForItem(turretWeaponIds[0]), 0)) : "");
			if (_mainWeaponText != null)
			{
				_mainWeaponText.text = Math.Round(mainWeapon * Utilities.CalculateShipFirepowerForItem(turretWeaponIds[0]), 2) + text;
			}
			if (_mainWeaponPanel != null)
			{
				SetColorText(_mainWeaponPanel, changeColor);
			}
		}

		public void SetSecondWeaponTextDelta(float secondWeapon, float deltaSecondWeapon)
		{
			ShipDef shipDef = definitions.GetShipDef(def.Id);
			string[] turretWeaponIds = shipDef.TurretWeaponIds;
			// Mirrors the main weapon setter but uses turret index 1.
			string text = ((deltaSecondWeapon > 0f) ? (" + " + Math.Round(deltaSecondWeapon * Utilities.CalculateShipFirepowerForItem(turretWeaponIds[1]), 0)) : "");
			if (_secondWeaponText != null)
			{
				_secondWeaponText.text = Math.Round(secondWeapon * Utilities.CalculateShipFirepowerForItem(turretWeaponIds[1]), 2) + text;
			}
			if (_secondWeaponPanel != null)
			{
				SetColorText(_secondWeaponPanel, changeColor);
			}
		}
	}
}
