/*
 * Adds a price display to the color button. A color change also tints the price background, using
 * a second table keyed by the same color. SetPrice passes a price definition, or one built from
 * currency type and amount, to the price widget.
 */
using System;
using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using S;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UIColorButtonPrice : UIColorButton
	{
		[SerializeField]
		private List<ButtonColorPrice> buttonColorPrice;
		[SerializeField]
		private Image _backPrice;
		[SerializeField]
		private UIPriceItem _price;

		public UIColorButtonPrice()
		{
			buttonColorPrice = new List<ButtonColorPrice>();
		}

		protected override void UpdateColor ()
		{
			// The base sprite and gradient are applied first; a missing entry or missing image
			// here skips only the price tint.
			base.UpdateColor();
			ButtonColorPrice bcp = buttonColorPrice.Find(a => a.colorName == ColorButton);
			if (bcp == null) {
				return;
			}
			if (_backPrice == null) {
				return;
			}
			_backPrice.color = bcp.color1;
		}

		public void SetPrice(PriceDef price)
		{
			if (_price == null) {
				return;
			}
			_price.SetDef(price);
		}
		public void SetPrice(MoneyType type,int amount)
		{
			PriceDef priceDef = new PriceDef();
			priceDef.CurrencyAmount = amount;
			priceDef.CurrencyType = type;
			SetPrice(priceDef);
		}

		[Serializable]
		private partial class ButtonColorPrice
		{
			public ButtonColor colorName;
			public Color color1;
		}
	}
}
