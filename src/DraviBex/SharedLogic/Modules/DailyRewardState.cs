namespace DraviBex.SharedLogic.Modules
{
    public class DailyRewardState
    {
        /// <summary>
        /// 0 until the first day is claimed.
        /// </summary>
        public int LastClaimedDay;
        /// <summary>
        /// The last day whose premium reward was claimed.
        /// </summary>
        public int LastClaimedPremDay;
        /// <summary>
        /// The time of the last claim in ticks (UTC); 0 until the first.
        /// </summary>
        public long LastClaimedTime;
    }
}
