using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicBase;
using DraviBex.SharedLogicClient;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class BattleResultsModule : Module<BattleResultsModuleState>
    {
        /// <summary>
        /// The last match registered in this run of the game; null before any.
        /// </summary>
        public BattleResult Result { get; private set; }

        private static Definitions Definitions => ContainerHolder.Container.Resolve<Definitions>();

        private static PremiumModule Premium => ContainerHolder.Container.Resolve<PremiumModule>();

        public void RegisterResult(BattleResult battleResult)
        {
            Result = battleResult;
        }

        /// <summary>
        /// The coins of a won or lost match, by the premium multiplier for the premium reward.
        /// </summary>
        public int RewardMoney(BattleResult result, bool premium)
        {
            var money = result.Win ? Definitions.BattleWinMoney : Definitions.BattleLossMoney;
            return premium ? (int)(money * Premium.MoneyKoef) : money;
        }

        public int RewardPoints(BattleResult result, bool premium)
        {
            var points = result.Win ? Definitions.BattleWinPoints : Definitions.BattleLossPoints;
            return premium ? (int)(points * Premium.LeagueKoef) : points;
        }

        /// <summary>
        /// The match's experience, by the premium multiplier for the premium reward.
        /// </summary>
        public int RewardExperience(BattleResult result, bool premium)
        {
            return premium ? (int)(result.Experience * Premium.ExpKoef) : result.Experience;
        }

        /// <summary>
        /// Closes the match's reward: nothing is paid for it any more.
        /// </summary>
        public void MatchEnd(MatchEnd matchEnd)
        {
            if (!State.ClaimedMatches.Contains(matchEnd.MatchId))
            {
                State.ClaimedMatches.Add(matchEnd.MatchId);
            }
        }

        /// <summary>
        /// Pays the plain reward of the registered match, once.
        /// </summary>
        public void GiveRewards(string matchId)
        {
            Pay(matchId, false);
        }

        /// <summary>
        /// Pays the reward of the registered match once, the premium one while premium is active.
        /// </summary>
        public void ClaimReward(string matchId)
        {
            Pay(matchId, Premium.IsPremiumActive(ContainerHolder.Container.Resolve<SharedTime>().Now));
        }

        private void Pay(string matchId, bool premium)
        {
            if (Result == null || Result.MatchId != matchId || State.ClaimedMatches.Contains(matchId))
            {
                return;
            }
            State.ClaimedMatches.Add(matchId);
            ContainerHolder.Container.Resolve<MoneyModule>().Add(MoneyType.Soft, RewardMoney(Result, premium));
            ContainerHolder.Container.Resolve<ExperienceModule>().AddExperience(RewardExperience(Result, premium));
            SharedLogicCommand.LeaguesModule.ScoreSL(RewardPoints(Result, premium));
        }
    }
}
