using DraviBex.SharedLogicBase;
using S;

namespace DraviBex.SharedLogic.Modules
{
    public class BlueprintModule : Module<BlueprintModuleState>
    {
        public readonly ModuleEvent AmountChanged = new ModuleEvent();

        public int GetAmount(SubmarineBlueprintType blueprintType, int tier)
        {
            var item = Find(blueprintType, tier);
            return item == null ? 0 : item.Amount;
        }

        public int GetSubmarineBlueprintsAmount(SubmarineBlueprintType blueprintType, int tier)
        {
            return GetAmount(blueprintType, tier);
        }

        public void AddSubmarineHullBlueprints(int tier, int amount, string source, string itemId)
        {
            AddSubmarineBlueprints(SubmarineBlueprintType.Hull, tier, amount, source, itemId);
        }

        public void AddSubmarineBlueprints(SubmarineBlueprintType blueprintType, int tier, int amount, string source, string itemId)
        {
            var item = Find(blueprintType, tier);
            if (item == null)
            {
                item = new SubmarineBlueprintItem { BlueprintType = blueprintType, Tier = tier };
                State.Blueprints.Add(item);
            }
            item.Amount += amount;
            AmountChanged.Invoke();
        }

        private SubmarineBlueprintItem Find(SubmarineBlueprintType blueprintType, int tier)
        {
            return State.Blueprints.Find(x => x.BlueprintType == blueprintType && x.Tier == tier);
        }
    }
}
