/*
 * Holds a single integer day value, which is zero when left unassigned.
 */
namespace S
{
    public class DailyRewardsConcreteModule_SetClaimTime
    {
        public int day;
    }
}
