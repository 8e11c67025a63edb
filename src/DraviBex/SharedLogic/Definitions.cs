using System.Collections.Generic;
using System.Runtime.Serialization;
using DraviBex.SharedLogic.Defs;
using DraviBex.SharedLogic.Modules;
using S;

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
        public List<OfferDef> OfferDefs = new List<OfferDef>();
        public Dictionary<string, OfferDef> OfferDefDict = new Dictionary<string, OfferDef>();
        public List<QuestDef> QuestDefs = new List<QuestDef>();
        public Dictionary<string, QuestDef> QuestDefDict = new Dictionary<string, QuestDef>();
        public List<SubmarineDef> SubmarineDefs = new List<SubmarineDef>();
        public Dictionary<string, SubmarineDef> SubmarineDefDict = new Dictionary<string, SubmarineDef>();
        public List<SubmarineSlotDef> SubmarineSlotDefs = new List<SubmarineSlotDef>();
        public List<SubmarineFatigueDef> SubmarinesFatigueDefs = new List<SubmarineFatigueDef>();
        public List<LockerDef> LockerDefs = new List<LockerDef>();
        public List<ShipDef> ShipDefs = new List<ShipDef>();
        public Dictionary<string, ShipDef> ShipDefDict = new Dictionary<string, ShipDef>();
        public List<WeaponDef> WeaponDefs = new List<WeaponDef>();
        public Dictionary<string, WeaponDef> WeaponDefDict = new Dictionary<string, WeaponDef>();
        public List<ConsumableModuleDef> ConsumableModuleDefs = new List<ConsumableModuleDef>();
        public Dictionary<string, ConsumableModuleDef> ConsumableModuleDefDict = new Dictionary<string, ConsumableModuleDef>();
        public List<ConsumableModuleBuffDef> ConsumableModuleBuffDefs = new List<ConsumableModuleBuffDef>();
        public List<ProjectileDef> ProjectileDefs = new List<ProjectileDef>();
        public Dictionary<string, ProjectileDef> ProjectileDefDict = new Dictionary<string, ProjectileDef>();
        /// <summary>
        /// In the order of the submarine levels they open at.
        /// </summary>
        public List<PerkTriggerDef> PerkTriggerDefs = new List<PerkTriggerDef>();
        public List<PerkDefShort> PerkDefShorts = new List<PerkDefShort>();
        public Dictionary<string, PerkDefShort> PerkDefShortDict = new Dictionary<string, PerkDefShort>();
        public List<EnergyDef> EnergyDefs = new List<EnergyDef>();
        public List<PriceDef> PriceDefs = new List<PriceDef>();
        public Dictionary<string, PriceDef> PriceDefDict = new Dictionary<string, PriceDef>();
        /// <summary>
        /// Keyed by the upgrade level as text.
        /// </summary>
        public Dictionary<string, SubmarineUpgradesDef> SubmarineUpgradesDefDict = new Dictionary<string, SubmarineUpgradesDef>();
        /// <summary>
        /// Entry i is the experience that reaches level i + 1.
        /// </summary>
        public List<int> LevelExperience = new List<int>();
        public List<LevelUpBoxDef> LevelUpBoxes = new List<LevelUpBoxDef>();
        public List<QuestEventDef> QuestEventDefs = new List<QuestEventDef>();
        public List<PirateBoxChestDef> PirateBoxChestDefs = new List<PirateBoxChestDef>();
        public List<LeagueRewardDef> LeagueRewardDefs = new List<LeagueRewardDef>();
        public List<LeagueDef> LeagueDefs = new List<LeagueDef>();
        public List<PlayerAvatarDef> PlayerAvatarDefs = new List<PlayerAvatarDef>();
        public Dictionary<string, PlayerAvatarDef> PlayerAvatarDefDict = new Dictionary<string, PlayerAvatarDef>();
        public List<PlayerTitleDef> PlayerTitleDefs = new List<PlayerTitleDef>();
        public Dictionary<string, PlayerTitleDef> PlayerTitleDefDict = new Dictionary<string, PlayerTitleDef>();
        public List<AchievementDef> AchievementDefs = new List<AchievementDef>();
        public Dictionary<string, AchievementDef> AchievementDefDict = new Dictionary<string, AchievementDef>();
        /// <summary>
        /// The medal slots of a profile.
        /// </summary>
        public int AchievementSlots;
        /// <summary>
        /// The key in ChestsRewardDefDict of a submarine's daily bonus.
        /// </summary>
        public string SubmarineDailyBonusRewardId;
        /// <summary>
        /// The keys in PriceDefDict of the first rename and of every later one.
        /// </summary>
        public string FirstChangeNamePriceId;
        public string ChangeNamePriceId;
        /// <summary>
        /// The key in PriceDefDict of a respawn bought in battle.
        /// </summary>
        public string PaidRespawnPriceId;
        /// <summary>
        /// The coins and league points a won and a lost match pay.
        /// </summary>
        public int BattleWinMoney;
        public int BattleLossMoney;
        public int BattleWinPoints;
        public int BattleLossPoints;
        /// <summary>
        /// What a new profile starts with.
        /// </summary>
        public Dictionary<MoneyType, int> StartMoney = new Dictionary<MoneyType, int>();
        public List<string> StartSubmarines = new List<string>();
        public List<SubmarineBlueprintItem> StartBlueprints = new List<SubmarineBlueprintItem>();
        /// <summary>
        /// The copies of each module a new profile holds in storage.
        /// </summary>
        public Dictionary<string, int> StartConsumableModules = new Dictionary<string, int>();
        public float PremiumExpKoef;
        public float PremiumMoneyKoef;
        public float PremiumLeagueKoef;
        /// <summary>
        /// The share of a submarine's price paid back when it is sold.
        /// </summary>
        public float RepaymentRate;

        /// <summary>
        /// The ship def of the submarine, or null for an unknown id.
        /// </summary>
        public override ShipDef GetShipDef(string id)
        {
            ShipDef def;
            return ShipDefDict.TryGetValue(id, out def) ? def : null;
        }

        /// <summary>
        /// The projectile def of the id, or null for an unknown id.
        /// </summary>
        public override ProjectileDef GetProjectileDef(string id)
        {
            ProjectileDef def;
            return ProjectileDefDict.TryGetValue(id, out def) ? def : null;
        }

        /// <summary>
        /// The tables read as lists are also keyed by id.
        /// </summary>
        [OnDeserialized]
        private void FillDictionaries(StreamingContext context)
        {
            foreach (var def in ChestsRewardDefs)
            {
                ChestsRewardDefDict[def.Id] = def;
            }
            foreach (var def in PremiumShopItemDefs)
            {
                PremiumShopItemDefDict[def.Id] = def;
            }
            foreach (var def in OfferDefs)
            {
                OfferDefDict[def.Id] = def;
            }
            foreach (var def in QuestDefs)
            {
                QuestDefDict[def.Id] = def;
            }
            foreach (var def in SubmarineDefs)
            {
                SubmarineDefDict[def.Id] = def;
            }
            foreach (var def in ShipDefs)
            {
                ShipDefDict[def.Id] = def;
            }
            foreach (var def in WeaponDefs)
            {
                WeaponDefDict[def.Id] = def;
            }
            foreach (var def in ConsumableModuleDefs)
            {
                ConsumableModuleDefDict[def.Id] = def;
            }
            foreach (var def in PriceDefs)
            {
                PriceDefDict[def.Id] = def;
            }
            foreach (var def in ProjectileDefs)
            {
                ProjectileDefDict[def.Id] = def;
            }
            foreach (var def in PerkDefShorts)
            {
                PerkDefShortDict[def.Id] = def;
            }
            foreach (var def in PlayerAvatarDefs)
            {
                PlayerAvatarDefDict[def.Id] = def;
            }
            foreach (var def in PlayerTitleDefs)
            {
                PlayerTitleDefDict[def.Id] = def;
            }
            foreach (var def in AchievementDefs)
            {
                AchievementDefDict[def.Id] = def;
            }
        }
    }
}
