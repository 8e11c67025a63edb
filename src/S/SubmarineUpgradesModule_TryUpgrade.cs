/*
 * Carries a blueprint type, a slot index and a blueprint count, without logic.
 */
namespace S
{
    public class SubmarineUpgradesModule_TryUpgrade
    {
        public SubmarineBlueprintType submarineUpgradeType;
        public int slotIndex;
        public int blueprintsCount;
    }
}
