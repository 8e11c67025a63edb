/*
 * Holds a single match id string, null until it is assigned.
 */
namespace S
{
    public class BattleResultsModule_ClaimReward
    {
        public string matchId;
    }
}
