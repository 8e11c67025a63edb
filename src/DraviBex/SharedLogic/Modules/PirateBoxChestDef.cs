using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    public class PirateBoxChestDef
    {
        public string Id;
        /// <summary>
        /// The name of the box's sprite.
        /// </summary>
        public string Name;
        public int CostKeys;
        /// <summary>
        /// Whether the box can also be opened for an ad.
        /// </summary>
        public bool ForFree;
        public string DescriptionKey;
        /// <summary>
        /// The ChestsRewardDefs that the box draws one of.
        /// </summary>
        public List<string> RewardIds = new List<string>();
        /// <summary>
        /// The coins given with every opening.
        /// </summary>
        public int BonusSoft;
        /// <summary>
        /// From 0, common, up to the rarest.
        /// </summary>
        public int Rarity;
    }
}
