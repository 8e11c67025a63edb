/*
 * Holds one withBonus flag, which is false unless a caller sets it.
 */
namespace S
{
    public class DailyRewardModule_ClaimRewards
    {
        public bool withBonus;
    }
}
