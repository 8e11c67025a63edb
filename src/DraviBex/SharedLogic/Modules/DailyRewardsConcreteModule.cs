namespace DraviBex.SharedLogic.Modules
{
    public class DailyRewardsConcreteModule : DailyRewardModule
    {
        public int LastClaimedDay => State.LastClaimedDay;
    }
}
