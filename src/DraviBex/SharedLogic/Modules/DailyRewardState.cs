using System;

namespace DraviBex.SharedLogic.Modules
{
    public class DailyRewardState
    {
        /// <summary>
        /// 0 until the first day is claimed.
        /// </summary>
        public int LastClaimedDay;
        public DateTime LastClaimTime;
    }
}
