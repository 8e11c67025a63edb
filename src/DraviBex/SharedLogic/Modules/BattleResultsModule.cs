using DraviBex.SharedLogicBase;
using S;

namespace DraviBex.SharedLogic.Modules
{
    public class BattleResultsModule : Module<BattleResultsModuleState>
    {
        /// <summary>
        /// The last match registered in this run of the game; null before any.
        /// </summary>
        public BattleResult Result { get; private set; }

        public void RegisterResult(BattleResult battleResult)
        {
            Result = battleResult;
        }
    }
}
