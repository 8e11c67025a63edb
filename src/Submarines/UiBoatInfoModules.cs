/*
 * Adds vertical and turn speed to the card. The default view prints the def values unrounded,
 * while the item view prints the computed `stats` rounded to two decimals; the base call fills
 * `def` and `stats` first.
 */
using System;
using S;

namespace Submarines
{
	public class UiBoatInfoModules : UiBoatInfoBase
	{
		[UnityEngine.SerializeField]
		private TMPro.TextMeshProUGUI _verticalSpeedText;
		[UnityEngine.SerializeField]
		private TMPro.TextMeshProUGUI _turnSpeedText;

		public override void ShowDefaultInfoBoat(string itemId)
		{
			base.ShowDefaultInfoBoat(itemId);
			SetText(_verticalSpeedText, def.VerticalSpeed.ToString());
			SetText(_turnSpeedText, def.TurnSpeed.ToString());
		}

		public override void ShowStatsInfoBoat(SubmarineItem item)
		{
			base.ShowStatsInfoBoat(item);
			SetText(_verticalSpeedText, Math.Round(stats.VerticalSpeed, 2).ToString());
			SetText(_turnSpeedText, Math.Round(stats.TurnSpeed, 2).ToString());
		}
	}
}
