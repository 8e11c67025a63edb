/*
 * Wraps one BattleResult in its battleResult field, null until set.
 */
namespace S
{
    public class BattleResultsModule_RegisterResult
    {
        public BattleResult battleResult;
    }
}
