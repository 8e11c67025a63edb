using System;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// One reward a day: the next day of the DailyRewardsDefs once 24 hours have passed since the
    /// last claim; after the last day the table starts again from day 1.
    /// </summary>
    public abstract class DailyRewardModule : Module<DailyRewardState>
    {
        public int LastClaimedDay => State.LastClaimedDay;

        public int LastClaimedPremDay => State.LastClaimedPremDay;

        /// <summary>
        /// In ticks (UTC); 0 until the first claim.
        /// </summary>
        public long LastClaimedTime => State.LastClaimedTime;

        protected static Definitions Definitions => ContainerHolder.Container.Resolve<Definitions>();

        protected static DateTime Now => ContainerHolder.Container.Resolve<SharedTime>().Now;

        /// <summary>
        /// The day ready to claim, or 0 when none is.
        /// </summary>
        public int Refresh()
        {
            var count = Definitions.DailyRewardsDefs.Count;
            if (count == 0)
            {
                return 0;
            }
            if (State.LastClaimedTime != 0 && Now.Ticks - State.LastClaimedTime < TimeSpan.TicksPerDay)
            {
                return 0;
            }
            return State.LastClaimedDay < count ? State.LastClaimedDay + 1 : 1;
        }

        /// <summary>
        /// Claims the day's reward without the premium ones; null when no day is ready.
        /// </summary>
        public ChestsRewardDef ClaimRewards(bool withBonus)
        {
            var day = Refresh();
            if (day == 0)
            {
                return null;
            }
            var reward = GiveDayReward(day, def => def.RewardId);
            MarkClaimed(day);
            return reward;
        }

        public void ResetRewards()
        {
            State = new DailyRewardState();
        }

        /// <summary>
        /// The def of the day, or null when the table has none.
        /// </summary>
        public DailyRewardsDef GetDayDef(int day)
        {
            return Definitions.DailyRewardsDefs.Find(x => x.Id == day.ToString());
        }

        /// <summary>
        /// Gives the reward that the selector picks from the day's def; null if there is none.
        /// </summary>
        protected ChestsRewardDef GiveDayReward(int day, Func<DailyRewardsDef, string> selector)
        {
            var def = GetDayDef(day);
            ChestsRewardDef reward;
            if (def == null || selector(def) == null || !Definitions.ChestsRewardDefDict.TryGetValue(selector(def), out reward))
            {
                return null;
            }
            ContainerHolder.Container.Resolve<RewardsModule>().GiveReward(reward, "daily_reward", def.Id);
            return reward;
        }

        /// <summary>
        /// Records the claim of the day; a claim that starts the table again clears the premium
        /// days too.
        /// </summary>
        protected void MarkClaimed(int day)
        {
            if (day <= State.LastClaimedDay)
            {
                State.LastClaimedPremDay = 0;
            }
            State.LastClaimedDay = day;
            State.LastClaimedTime = Now.Ticks;
        }
    }
}
