/*
 * Holds a submarine serial id, a module id and a slot index.
 */
namespace S
{
    public class ConsumableModule_EquipModule
    {
        public int submarineSerialId;
        public string moduleId;
        public int slotIndex;
    }
}
