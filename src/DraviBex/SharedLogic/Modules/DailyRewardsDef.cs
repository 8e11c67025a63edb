namespace DraviBex.SharedLogic.Modules
{
    public class DailyRewardsDef
    {
        /// <summary>
        /// The day number as text, from "1".
        /// </summary>
        public string Id;
        public int Day;
        /// <summary>
        /// The week the day is shown in, from 1.
        /// </summary>
        public int WeekIndex;
        public string Color;
        public string RewardId;
        /// <summary>
        /// The reward of the day for a player with premium.
        /// </summary>
        public string PremiumRewardId;
    }
}
