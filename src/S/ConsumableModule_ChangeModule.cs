/*
 * Holds a submarine serial id, unequip and equip module ids, and a slot index.
 */
namespace S
{
    public class ConsumableModule_ChangeModule
    {
        public int submarineSerialId;
        public string unequipModuleId;
        public string equipModuleId;
        public int slotIndex;
    }
}
