/*
 * Holds two integers, day and premDay, each zero by default.
 */
namespace S
{
    public class DailyRewardsConcreteModule_SetDay
    {
        public int day;
        public int premDay;
    }
}
