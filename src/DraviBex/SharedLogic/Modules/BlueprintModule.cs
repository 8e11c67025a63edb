/*
 * Keeps the number of submarine blueprints held for each type and tier, as entries in the state's
 * list. Every add and every spend goes through Change, which creates the entry on first use, adds
 * the signed amount, then raises AmountChanged and after it OnBlueprintAdded. The type-specific
 * add methods only pick the blueprint type and pass on the call. A spend first checks the held
 * amount through GetAmount and only then takes the blueprints. A new profile starts with the
 * definitions' start blueprints.
 */
using DraviBex.SharedLogicBase;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class BlueprintModule : Module<BlueprintModuleState>
    {
        /// <summary>
        /// Raised after each change in amount, before OnBlueprintAdded, and carries no data.
        /// </summary>
        public readonly ModuleEvent AmountChanged = new ModuleEvent();

        /// <summary>
        /// Raised with the type and the change in amount (negative when blueprints are spent).
        /// </summary>
        public readonly ModuleEvent<SubmarineBlueprintType, int> OnBlueprintAdded = new ModuleEvent<SubmarineBlueprintType, int>();

        /// <summary>
        /// A type and tier with no entry counts as 0, so callers need not check that an entry
        /// exists.
        /// </summary>
        public int GetAmount(SubmarineBlueprintType blueprintType, int tier)
        {
            var item = Find(blueprintType, tier);
            return item == null ? 0 : item.Amount;
        }

        public int GetSubmarineBlueprintsAmount(SubmarineBlueprintType blueprintType, int tier)
        {
            return GetAmount(blueprintType, tier);
        }

        public bool SubmarineEnough(SubmarineBlueprintType blueprintType, int tier, int amount)
        {
            return GetAmount(blueprintType, tier) >= amount;
        }

        public void AddSubmarineHullBlueprints(int tier, int amount, string source, string itemId)
        {
            AddSubmarineBlueprints(SubmarineBlueprintType.Hull, tier, amount, source, itemId);
        }

        public void AddSubmarineEngineBlueprints(int tier, int amount, string source, string itemId)
        {
            AddSubmarineBlueprints(SubmarineBlueprintType.Engine, tier, amount, source, itemId);
        }

        public void AddSubmarineMainWeaponBlueprints(int tier, int amount, string source, string itemId)
        {
            AddSubmarineBlueprints(SubmarineBlueprintType.MainWeapon, tier, amount, source, itemId);
        }

        public void AddSubmarineSecondWeaponBlueprints(int tier, int amount, string source, string itemId)
        {
            AddSubmarineBlueprints(SubmarineBlueprintType.SecondWeapon, tier, amount, source, itemId);
        }

        public void AddSubmarineBlueprints(SubmarineBlueprintType blueprintType, int tier, int amount, string source, string itemId)
        {
            Change(blueprintType, tier, amount);
        }

        /// <summary>
        /// Takes the blueprints if the player holds them; returns whether they were taken.
        /// </summary>
        public bool SpendSubmarineBlueprints(SubmarineBlueprintType blueprintType, int tier, int amount)
        {
            // Example: holding 3 of a tier, a spend of 5 returns false and leaves the 3; a spend
            // of 2 leaves 1.
            if (!SubmarineEnough(blueprintType, tier, amount))
            {
                return false;
            }
            Change(blueprintType, tier, -amount);
            return true;
        }

        /// <summary>
        /// Builds a new entry from each start def, so the state does not share objects with the
        /// definitions.
        /// </summary>
        protected internal override void InitNewState()
        {
            foreach (var item in ContainerHolder.Container.Resolve<Definitions>().StartBlueprints)
            {
                State.Blueprints.Add(new SubmarineBlueprintItem { BlueprintType = item.BlueprintType, Tier = item.Tier, Amount = item.Amount });
            }
        }

        /// <summary>
        /// Reuses the entry for the type and tier or adds one at 0. The events get the signed
        /// change, not the new total: for example, a spend of 2 reports -2.
        /// </summary>
        private void Change(SubmarineBlueprintType blueprintType, int tier, int amount)
        {
            var item = Find(blueprintType, tier);
            if (item == null)
            {
                item = new SubmarineBlueprintItem { BlueprintType = blueprintType, Tier = tier };
                State.Blueprints.Add(item);
            }
            item.Amount += amount;
            AmountChanged.Invoke();
            OnBlueprintAdded.Invoke(blueprintType, amount);
        }

        /// <summary>
        /// Searches the list in order and returns the first entry with both the type and the tier,
        /// or null.
        /// </summary>
        private SubmarineBlueprintItem Find(SubmarineBlueprintType blueprintType, int tier)
        {
            return State.Blueprints.Find(x => x.BlueprintType == blueprintType && x.Tier == tier);
        }
    }
}
