/*
 * Wraps a single MatchEnd value in its matchEnd field, null by default.
 */
namespace S
{
    public class BattleResultsModule_MatchEnd
    {
        public MatchEnd matchEnd;
    }
}
