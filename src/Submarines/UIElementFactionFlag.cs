/*
 * Shows a faction on up to three images: a flag sprite, an icon sprite and an overlay tint.
 * Callers pass either a faction name or a SubmarineFaction value. The name form maps to a value
 * and hands it to the value form, which runs the flag, icon and overlay setters in that order.
 * Each setter returns early when its serialized image is unassigned, so a prefab can carry any
 * subset of the three images.
 */
using System;
using DraviBex.SharedLogic.Modules;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UIElementFactionFlag : MonoBehaviour
	{
		[SerializeField]
		private Image _flagImage;
		[SerializeField]
		private Image _fractionImage;
		[SerializeField]
		private Image _overlayImage;
		[SerializeField]
		private System.Collections.Generic.List<SubmarineFactionSprites> _fractionFlagSprites = new System.Collections.Generic.List<SubmarineFactionSprites>();
		[SerializeField]
		private System.Collections.Generic.List<SubmarineFactionSprites> _fractionIconSprites = new System.Collections.Generic.List<SubmarineFactionSprites>();

		/// <summary>
		/// The match ignores case under the current culture, so "West" or "EAST" map the same as
		/// lowercase; null or any other text falls back to neutral.
		/// </summary>
		public void SetupFaction(string factionName)
		{
			var faction = SubmarineFaction.neutral;
			if (factionName != null)
			{
				if (factionName.Equals("west", StringComparison.CurrentCultureIgnoreCase))
				{
					faction = SubmarineFaction.west;
				}
				else if (factionName.Equals("east", StringComparison.CurrentCultureIgnoreCase))
				{
					faction = SubmarineFaction.east;
				}
			}
			SetupFaction(faction);
		}

		public void SetupFaction(SubmarineFaction faction)
		{
			SetFlagImage(faction);
			SetIconFactionImage(faction);
			SetFactionOverlayImage(faction);
		}

		private void SetFlagImage(SubmarineFaction faction)
		{
			if (_flagImage == null)
			{
				return;
			}

			Sprite flagSprite = null;
			if (_fractionFlagSprites.Count > 0)
			{
				var spriteLine = _fractionFlagSprites.Find(f => f.faction == faction);
				if (spriteLine != null)
				{
					flagSprite = spriteLine.GetSprite(faction);
				}
			}

			// When the list is empty or no row matches the faction, the sprite becomes null, which
			// clears any flag left from an earlier faction.
			_flagImage.sprite = flagSprite;
		}
		
		private void SetFactionOverlayImage(SubmarineFaction faction)
		{
			if (_overlayImage == null)
			{
				return;
			}

			_overlayImage.color = UiSubmarineRenderData.GetFactionColour(faction);
		}

		private void SetIconFactionImage(SubmarineFaction faction)
		{
			if (_fractionImage == null)
			{
				return;
			}

			Sprite iconSprite = null;
			if (_fractionIconSprites.Count > 0)
			{
				var spriteLine = _fractionIconSprites.Find(f => f.faction == faction);
				if (spriteLine != null)
				{
					iconSprite = spriteLine.GetSprite(faction);
				}
			}

			_fractionImage.sprite = iconSprite;
		}
	}
}
