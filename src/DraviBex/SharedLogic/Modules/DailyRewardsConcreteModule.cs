using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
    public class DailyRewardsConcreteModule : Module<DailyRewardState>
    {
        public int LastClaimedDay => State.LastClaimedDay;
    }
}
