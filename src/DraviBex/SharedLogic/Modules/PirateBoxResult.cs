using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    public class PirateBoxResult
    {
        public int BonusSoft;
        /// <summary>
        /// The indices in PossibleRewards of the rewards given.
        /// </summary>
        public List<int> RewardIndices = new List<int>();
        public List<ChestsRewardDef> PossibleRewards = new List<ChestsRewardDef>();
        /// <summary>
        /// Rewards shown on the roulette beside the given one, not given.
        /// </summary>
        public List<ChestsRewardDef> BaitRewards = new List<ChestsRewardDef>();
    }
}
