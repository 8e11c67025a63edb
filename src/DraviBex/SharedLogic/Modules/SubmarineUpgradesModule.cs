using System;
using DraviBex.SharedLogicBase;
using S;
using UnityDI;
using UnityEngine;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// The upgrade level of each blueprint type of each submarine, from 0. The def of the next
    /// level is SubmarineUpgradesDefDict[(level + 1).ToString()]; with none the type is at its top
    /// level.
    /// </summary>
    public class SubmarineUpgradesModule : Module<SubmarineUpgradesModuleState>
    {
        private static Definitions Definitions
        {
            get { return ContainerHolder.Container.Resolve<Definitions>(); }
        }

        public int GetSubmarineUpgradeLevel(SubmarineBlueprintType type, SubmarineItem item)
        {
            var upgrade = Find(type, item.SerialId);
            return upgrade == null ? 0 : upgrade.Level;
        }

        public bool HasUpgradeMaxLevel(SubmarineBlueprintType type, SubmarineItem item)
        {
            return GetNextUpgradeDef(type, item) == null;
        }

        /// <summary>
        /// The level of the submarine in the slot.
        /// </summary>
        public int SubmarineLevel(int slotIndex)
        {
            return ContainerHolder.Container.Resolve<SubmarinesModule>().GetSubmarine(slotIndex).Level;
        }

        /// <summary>
        /// What the next level adds to the stat of the type of the submarine in the slot; 0 at the
        /// top level.
        /// </summary>
        public float GetSubmarineUpgradeDelta(SubmarineBlueprintType type, int slotIndex)
        {
            var item = ContainerHolder.Container.Resolve<SubmarinesModule>().GetSubmarine(slotIndex);
            var def = item == null ? null : GetNextUpgradeDef(type, item);
            return def == null ? 0f : GetGain(type, def);
        }

        /// <summary>
        /// What the levels reached add to the submarine's stat of the type.
        /// </summary>
        public float GetUpgradeGain(SubmarineBlueprintType type, SubmarineItem item)
        {
            var gain = 0f;
            var level = GetSubmarineUpgradeLevel(type, item);
            for (var i = 1; i <= level; i++)
            {
                SubmarineUpgradesDef def;
                if (Definitions.SubmarineUpgradesDefDict.TryGetValue(i.ToString(), out def))
                {
                    gain += GetGain(type, def);
                }
            }
            return gain;
        }

        /// <summary>
        /// The chance of the next upgrade of the type of the active submarine with the blueprints
        /// added above the price: the level's chance, each added blueprint's share and what the
        /// failed attempts added. 0 at the top level.
        /// </summary>
        public float GetBlueprintChanceUpgrade(SubmarineBlueprintType type, int blueprints)
        {
            var item = ContainerHolder.Container.Resolve<SubmarinesModule>().GetActiveSubmarine();
            var def = item == null ? null : GetNextUpgradeDef(type, item);
            return def == null ? 0f : GetChance(type, item, def, blueprints);
        }

        /// <summary>
        /// Whether the next upgrade of the type is there and the player holds its coins and its
        /// blueprints of the submarine's tier.
        /// </summary>
        public bool CanUpgrade(SubmarineBlueprintType type, SubmarineItem item)
        {
            var def = GetNextUpgradeDef(type, item);
            if (def == null)
            {
                return false;
            }
            var submarineDef = Definitions.SubmarineDefDict[item.ItemId];
            return ContainerHolder.Container.Resolve<MoneyModule>().EnoughMoney(MoneyType.Soft, GetPriceSoft(submarineDef, def))
                && ContainerHolder.Container.Resolve<BlueprintModule>().SubmarineEnough(type, submarineDef.Tier, def.PriceBlueprints);
        }

        /// <summary>
        /// Pays the next upgrade of the type of the submarine in the slot, with blueprintsCount
        /// blueprints of its tier (at least the level's price; those above it raise the chance),
        /// and draws: under the chance the type and the submarine go up a level and the submarine
        /// is offered the perks of its new level; otherwise the next attempt gets the level's
        /// FailChanceMod more. Nothing happens at the top level or with too few coins or
        /// blueprints.
        /// </summary>
        public void TryUpgrade(SubmarineBlueprintType submarineUpgradeType, int slotIndex, int blueprintsCount)
        {
            var item = ContainerHolder.Container.Resolve<SubmarinesModule>().GetSubmarine(slotIndex);
            var def = item == null ? null : GetNextUpgradeDef(submarineUpgradeType, item);
            if (def == null)
            {
                return;
            }
            var submarineDef = Definitions.SubmarineDefDict[item.ItemId];
            var blueprints = Math.Max(blueprintsCount, def.PriceBlueprints);
            var price = GetPriceSoft(submarineDef, def);
            var money = ContainerHolder.Container.Resolve<MoneyModule>();
            var blueprintModule = ContainerHolder.Container.Resolve<BlueprintModule>();
            if (!money.EnoughMoney(MoneyType.Soft, price) || !blueprintModule.SubmarineEnough(submarineUpgradeType, submarineDef.Tier, blueprints))
            {
                return;
            }
            var chance = GetChance(submarineUpgradeType, item, def, blueprints - def.PriceBlueprints);
            money.Add(MoneyType.Soft, -price);
            blueprintModule.SpendSubmarineBlueprints(submarineUpgradeType, submarineDef.Tier, blueprints);
            var upgrade = Find(submarineUpgradeType, item.SerialId);
            if (upgrade == null)
            {
                upgrade = new SubmarineUpgradeItem { SerialId = item.SerialId, Type = submarineUpgradeType };
                State.Upgrades.Add(upgrade);
            }
            if (ContainerHolder.Container.Resolve<RandomModule>().Random() < chance)
            {
                upgrade.Level++;
                upgrade.FailChanceBonus = 0f;
                item.Level++;
                ContainerHolder.Container.Resolve<PerksModule>().LevelUp(item, item.Level);
            }
            else
            {
                upgrade.FailChanceBonus += def.FailChanceMod;
            }
        }

        public void TryUpgradeHull(int slotIndex, int blueprintsCount)
        {
            TryUpgrade(SubmarineBlueprintType.Hull, slotIndex, blueprintsCount);
        }

        public void TryUpgradeEngine(int slotIndex, int blueprintsCount)
        {
            TryUpgrade(SubmarineBlueprintType.Engine, slotIndex, blueprintsCount);
        }

        public void TryUpgradeMainWeapon(int slotIndex, int blueprintsCount)
        {
            TryUpgrade(SubmarineBlueprintType.MainWeapon, slotIndex, blueprintsCount);
        }

        public void TryUpgradeSecondWeapon(int slotIndex, int blueprintsCount)
        {
            TryUpgrade(SubmarineBlueprintType.SecondWeapon, slotIndex, blueprintsCount);
        }

        /// <summary>
        /// Pays the cost and gives the blueprints back; nothing happens with too little money.
        /// </summary>
        public void TryRefundBlueprints(MoneyType costType, int costAmount, SubmarineBlueprintType bpType, int submarineTier, int blueprintsAmount)
        {
            var money = ContainerHolder.Container.Resolve<MoneyModule>();
            if (!money.EnoughMoney(costType, costAmount))
            {
                return;
            }
            money.Add(costType, -costAmount);
            ContainerHolder.Container.Resolve<BlueprintModule>().AddSubmarineBlueprints(bpType, submarineTier, blueprintsAmount, "refund", "");
        }

        /// <summary>
        /// The def of the level after the one reached, or null at the top level.
        /// </summary>
        private SubmarineUpgradesDef GetNextUpgradeDef(SubmarineBlueprintType type, SubmarineItem item)
        {
            SubmarineUpgradesDef def;
            return Definitions.SubmarineUpgradesDefDict.TryGetValue((GetSubmarineUpgradeLevel(type, item) + 1).ToString(), out def) ? def : null;
        }

        /// <summary>
        /// The submarine's price in coins times the level's PriceSoft, rounded.
        /// </summary>
        private static int GetPriceSoft(SubmarineDef submarineDef, SubmarineUpgradesDef def)
        {
            var price = ContainerHolder.Container.Resolve<MoneyModule>().GetIngamePrice(Definitions.PriceDefDict[submarineDef.PriceId]);
            return Mathf.RoundToInt(price * def.PriceSoft);
        }

        private float GetChance(SubmarineBlueprintType type, SubmarineItem item, SubmarineUpgradesDef def, int extraBlueprints)
        {
            var upgrade = Find(type, item.SerialId);
            return def.Chance + extraBlueprints * def.ChancePerBlueprint + (upgrade == null ? 0f : upgrade.FailChanceBonus);
        }

        private static float GetGain(SubmarineBlueprintType type, SubmarineUpgradesDef def)
        {
            switch (type)
            {
                case SubmarineBlueprintType.Hull:
                    return def.Health;
                case SubmarineBlueprintType.Engine:
                    return def.Speed;
                case SubmarineBlueprintType.MainWeapon:
                    return def.MainWeapon;
                case SubmarineBlueprintType.SecondWeapon:
                    return def.SecondWeapon;
            }
            return 0f;
        }

        private SubmarineUpgradeItem Find(SubmarineBlueprintType type, int serialId)
        {
            return State.Upgrades.Find(x => x.SerialId == serialId && x.Type == type);
        }
    }
}
