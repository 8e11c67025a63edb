/*
 * Extends daily reward view data with default and premium chest rewards and premium claimed,
 * available and owned flags.
 */
using DraviBex.SharedLogic.Modules;

namespace Submarines
{
	public class SubmarineDailyRewardsVisualData: DailyRewardsVisualData {

		public ChestsRewardDef defaultReward;
		public ChestsRewardDef premiumReward;

		
		public bool IsClaimedPrem;
		public bool IsAvailablePrem;
		
		public bool IsHasPrem;
    }
}
