/*
 * Displays one price entry. SetDef injects dependencies, stores the definition, then fills the
 * icon, amount and label from its currency type. The amount's color comes from the serialized
 * currency-to-color list, or white if that list has no entry for the currency. Each private setter
 * and SetActiveView skips a widget that is not assigned, so any of the three can be left empty.
 */
using System;
using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UIPriceItem : MonoBehaviour
	{
		[Dependency]
		private SpritesDatabase _spritesDatabase;
		[Dependency]
		private DraviBex.Localization.ILocalization _localization;
		private PriceDef _priceDef;
		[SerializeField] protected Image _priceTypeIcon;
		[SerializeField] protected TextMeshProUGUI _priceText;
		[SerializeField] protected TextMeshProUGUI _priceLabel;
		[SerializeField] private List<ColorMoneyType> _colorsMoney;

		private void SetPriceIcon(Sprite icon)
		{
			if (_priceTypeIcon != null)
			{
				_priceTypeIcon.sprite = icon;
			}
		}
		private void SetPriceText(double priceValue, Color color)
		{
			if (_priceText == null)
			{
				return;
			}
			// Uses default double formatting, so an amount of 150 shows as "150".
			_priceText.text = priceValue.ToString();
			SetColorPriceText(color);
		}
		
		private void SetColorPriceText(Color color)
		{
			if (_priceText != null)
			{
				_priceText.color = color;
			}
		}

		private void SetPriceLabel(string text)
		{
			if (_priceLabel == null)
			{
				return;
			}
			_priceLabel.text = text;
		}

		public void SetActiveView(bool active)
		{
			if (_priceLabel != null)
			{
				_priceLabel.enabled = active;
			}
			if (_priceText != null)
			{
				_priceText.enabled = active;
			}
			if (_priceTypeIcon != null)
			{
				_priceTypeIcon.enabled = active;
			}
		}

		[Serializable]
		private partial class ColorMoneyType
		{
			public S.MoneyType type;
			public Color color;
		}
		/// <summary>
		/// Both getters read the definition stored by SetDef, so they are meaningful only after
		/// SetDef has run.
		/// </summary>
		public string GetPriceId  => _priceDef.Id;
		
		public PriceDef GetDef  => _priceDef;

		public void SetDef(PriceDef price)
		{
			// Injects here as well as in Awake, so the dependencies are present even when SetDef
			// runs before Awake, for example on an inactive object.
			ContainerHolder.Container.BuildUp(this);
			_priceDef = price;
			SetPriceIcon(_spritesDatabase.GetSprite(price.CurrencyType.ToString()));
			// Find returns the first entry for the currency, so with duplicates the earlier one
			// wins; with no entry it returns null.
			var dataMoney = _colorsMoney.Find(x => x.type == price.CurrencyType);
			var color = dataMoney != null ? dataMoney.color : Color.white;
			SetPriceText(price.CurrencyAmount, color);
			// The currency type's name is used both as the sprite key and as the localization key.
			SetPriceLabel(_localization.Get(price.CurrencyType.ToString()));
		}
		
		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
		}

	}
}
