using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;

namespace DraviBex.SharedLogic
{
    /// <summary>
    /// The game's definition tables, read from Resources/Definitions.
    /// </summary>
    public class Definitions : PseudoDefinitions, IGameDefinitions
    {
        public List<DailyRewardsDef> DailyRewardsDefs = new List<DailyRewardsDef>();
        public List<ChestsRewardDef> ChestsRewardDefs = new List<ChestsRewardDef>();
        public Dictionary<string, ChestsRewardDef> ChestsRewardDefDict = new Dictionary<string, ChestsRewardDef>();
        public List<PremiumPackDef> PremiumPackDefs = new List<PremiumPackDef>();
        public Dictionary<string, PremiumPackDef> PremiumPackDefDict = new Dictionary<string, PremiumPackDef>();
        public List<PremiumShopItemDef> PremiumShopItemDefs = new List<PremiumShopItemDef>();
        public Dictionary<string, PremiumShopItemDef> PremiumShopItemDefDict = new Dictionary<string, PremiumShopItemDef>();
        public List<PremiumShopClaimDef> PremiumShopClaimDefs = new List<PremiumShopClaimDef>();
        public List<QuestDef> QuestDefs = new List<QuestDef>();
        public Dictionary<string, QuestDef> QuestDefDict = new Dictionary<string, QuestDef>();
        public Dictionary<string, SubmarineDef> SubmarineDefDict = new Dictionary<string, SubmarineDef>();
        public Dictionary<string, ConsumableModuleDef> ConsumableModuleDefDict = new Dictionary<string, ConsumableModuleDef>();
        /// <summary>
        /// Entry i is the experience that reaches level i + 1.
        /// </summary>
        public List<int> LevelExperience = new List<int>();
    }
}
