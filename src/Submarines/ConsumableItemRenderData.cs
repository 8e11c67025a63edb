/*
 * Holds the display state for one consumable item slot: id, amount, tier, icon, load and slot
 * flags, state, faction and rarity, plus the callback to run when the item is selected.
 */
using DraviBex.SharedLogic.Modules;
using UnityEngine;

namespace Submarines
{
	public class ConsumableItemRenderData
	{
		public System.Action<UiConsumableItem> SelectAction { get; set; }
		public string ItemId { get; set; }
		public int Amount { get; set; }
		public int Tier { get; set; }
		public Sprite Icon { get; set; }
		public bool Loaded { get; set; }
		public bool InActiveSlot { get; set; }
		public bool Uncompatible { get; set; }

		public ConsumableItemState State { get; set; }

		public SubmarineFaction Faction { get; set; }

		public ConsumableModuleRarity Rarity { get; set; }
	}
}
