using System.Collections.Generic;
using System.Linq;
using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// Gives pirate boxes, each opened as the roulette opens a given box: one reward drawn and
    /// given with the box's bonus coins.
    /// </summary>
    public class ChestModule : Module<ChestModuleState>
    {
        /// <summary>
        /// The rewards given by the box; null for an unknown box.
        /// </summary>
        public List<ChestsRewardDef> GiveChestById(string chestId)
        {
            var result = ContainerHolder.Container.Resolve<SubmarineRouletteModule>().OpenBoxTyped(chestId, "chest");
            return result == null ? null : result.RewardIndices.Select(i => result.PossibleRewards[i]).ToList();
        }

        /// <summary>
        /// The rewards given by the first box of the rarity; null with none.
        /// </summary>
        public List<ChestsRewardDef> GiveChestByRarity(int chestRarity)
        {
            var box = ContainerHolder.Container.Resolve<Definitions>().PirateBoxChestDefs.Find(x => x.Rarity == chestRarity);
            return box == null ? null : GiveChestById(box.Id);
        }
    }
}
