/*
 * Carries one match id string and nothing else; it defaults to null.
 */
namespace S
{
    public class BattleResultsModule_GiveRewards
    {
        public string matchId;
    }
}
