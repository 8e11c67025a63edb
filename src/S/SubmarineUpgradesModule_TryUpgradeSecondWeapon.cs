/*
 * Has the fields of SubmarineUpgradesModule_TryUpgrade except the blueprint type.
 */
namespace S
{
    public class SubmarineUpgradesModule_TryUpgradeSecondWeapon
    {
        public int slotIndex;
        public int blueprintsCount;
    }
}
