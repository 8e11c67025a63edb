/*
 * Carries a single withBonus boolean; it defaults to false when unset.
 */
namespace S
{
    public class DailyRewardsConcreteModule_ClaimAllRewards
    {
        public bool withBonus;
    }
}
