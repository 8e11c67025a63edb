/*
 * Adds faction imagery between the module stats layer and the full card. Each Show path calls its
 * base, then sets the flag and icon sprites for `def.Faction` from lists filled in the inspector.
 * It also holds the injected localization that subclasses read.
 */
using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using S;
using UnityEngine;

namespace Submarines
{
	public partial class UiBoatInfoSelect : UiBoatInfoModules
	{
		[UnityDI.Dependency]
		protected DraviBex.Localization.LocalizationData _localization;
		[SerializeField]
		private List<SubmarineFactionSprites> fractionIconSprites;
		[SerializeField]
		private List<SubmarineFactionSprites> fractionFlagSprites;
		[SerializeField]
		private UnityEngine.UI.Image _flagImage;
		[SerializeField]
		private UnityEngine.UI.Image _fractionImage;
		[SerializeField]
		private TMPro.TextMeshProUGUI _classBoatText;

		/// <summary>
		/// Starts both lists empty so the Count checks in the sprite setters have a list to test.
		/// </summary>
		public UiBoatInfoSelect()
		{
			fractionIconSprites = new List<SubmarineFactionSprites>();
			fractionFlagSprites = new List<SubmarineFactionSprites>();
		}

		public override void ShowDefaultInfoBoat(string itemId)
		{
			base.ShowDefaultInfoBoat(itemId);
			SetFactionBoatImages(def.Faction);
		}

		public override void ShowStatsInfoBoat(SubmarineItem item)
		{
			base.ShowStatsInfoBoat(item);
			SetFactionBoatImages(def.Faction);
		}

		private void SetFactionBoatImages(SubmarineFaction faction)
		{
			SetFlagImage(faction);
			SetIconFactionImage(faction);
		}

		/// <summary>
		/// Prefixes the localized type name with a TextMeshPro inline sprite tag, for example
		/// "&lt;sprite index=3&gt;" for Attack and index 5 for any other type.
		/// </summary>
		private void SetClassBoatRender(SubmarineType type)
		{
			int spriteIndex = ((type == SubmarineType.Attack) ? 3 : 5);
			string text = "<sprite index=" + spriteIndex + ">" + _localization.Get(type.ToString());
			SetText(_classBoatText, text);
		}

		private void SetFlagImage(SubmarineFaction faction)
		{
			if (_flagImage == null)
			{
				return;
			}
			Sprite sprite = null;
			if (fractionFlagSprites.Count > 0)
			{
				// Takes the first entry whose faction matches.
				SubmarineFactionSprites submarineFactionSprites = fractionFlagSprites.Find((SubmarineFactionSprites f) => f.faction == faction);
				if (submarineFactionSprites != null)
				{
					sprite = submarineFactionSprites.GetSprite(faction);
				}
			}
			// With an empty list or no match the sprite is set to null, so the previous boat's
			// flag does not linger.
			_flagImage.sprite = sprite;
		}

		private void SetIconFactionImage(SubmarineFaction faction)
		{
			if (_fractionImage == null)
			{
				return;
			}
			Sprite sprite = null;
			if (fractionIconSprites.Count > 0)
			{
				SubmarineFactionSprites submarineFactionSprites = fractionIconSprites.Find((SubmarineFactionSprites f) => f.faction == faction);
				if (submarineFactionSprites != null)
				{
					sprite = submarineFactionSprites.GetSprite(faction);
				}
			}
			// Follows the same rules as the flag: first match wins, otherwise the image is
			// cleared.
			_fractionImage.sprite = sprite;
		}
	}
}
