using System.Collections.Generic;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class DailyRewardsConcreteModule : DailyRewardModule
    {
        /// <summary>
        /// Claims the ready day: its reward and, while premium is active, the premium reward of
        /// each day after the last premium claim up to this one (missed premium days included).
        /// Returns the rewards given, or null when no day is ready.
        /// </summary>
        public List<ChestsRewardDef> ClaimAllRewards(bool withBonus)
        {
            var day = Refresh();
            if (day == 0)
            {
                return null;
            }
            var rewards = new List<ChestsRewardDef>();
            var reward = GiveDayReward(day, def => def.RewardId);
            if (reward != null)
            {
                rewards.Add(reward);
            }
            MarkClaimed(day);
            if (ContainerHolder.Container.Resolve<PremiumModule>().IsPremiumActive(Now))
            {
                for (var premDay = State.LastClaimedPremDay + 1; premDay <= day; premDay++)
                {
                    var premiumReward = GiveDayReward(premDay, def => def.PremiumRewardId);
                    if (premiumReward != null)
                    {
                        rewards.Add(premiumReward);
                    }
                }
                State.LastClaimedPremDay = day;
            }
            return rewards;
        }

        /// <summary>
        /// The days given after the table's last one; none in this game.
        /// </summary>
        public int GetSingleRewardDefs()
        {
            return 0;
        }

        public void SetDay(int day, int premDay)
        {
            State.LastClaimedDay = day;
            State.LastClaimedPremDay = premDay;
        }

        /// <summary>
        /// Moves the last claim the days back from now.
        /// </summary>
        public void SetClaimTime(int day)
        {
            State.LastClaimedTime = Now.AddDays(-day).Ticks;
        }
    }
}
