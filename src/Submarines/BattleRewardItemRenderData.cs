/*
 * Carries what a battle reward entry shows: a title, preformatted money, points and experience
 * strings, win and premium flags, a bonus chest reward, the battle result and any mini
 * achievements gained. It also holds take and buy-premium callbacks.
 */
using System;
using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using S;

namespace Submarines
{
	public class BattleRewardItemRenderData
	{
		public string Title { get; set; }
		
		public string RewardMoney { get; set; }		
		public string RewardPts { get; set; }		
		public string RewardExp { get; set; }
		
		public bool Win { get; set; }
		
		public bool IsPremium { get; set; }
		
		public bool HasPremium { get; set; }
		
		public ChestsRewardDef RewardBonus { get; set; }
		public BattleResult BattleResultData { get; set; }


		public Action<BattleRewardItemRenderData> OnTake { get; set; }
		public Action OnBuyPremium { get; set; }

		public List<MiniAchievement> MiniAchievementsGained { get; set; }
	}
}
