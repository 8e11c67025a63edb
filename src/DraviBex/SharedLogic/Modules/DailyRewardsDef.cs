namespace DraviBex.SharedLogic.Modules
{
    public class DailyRewardsDef
    {
        public string Id;
        public string Color;
        public string RewardId;
    }
}
