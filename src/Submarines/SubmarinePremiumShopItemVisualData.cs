/*
 * Extends the shop item display data with a best-buy flag, which UiPremiumShopItemType.SetBestBuy
 * reads.
 */
using DraviBex.PremiumShop;
using DraviBex.SharedLogic;
using DraviBex.SharedLogicClient;
using UnityDI;
using UnityEngine;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogic.Defs;

namespace Submarines
{
	public class SubmarinePremiumShopItemVisualData : PremiumShopItemVisualData
	{
		public bool isBestBuy;
	}
}
