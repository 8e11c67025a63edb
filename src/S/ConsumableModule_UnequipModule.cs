/*
 * Carries submarine serial id, module id and slot index fields together.
 */
namespace S
{
    public class ConsumableModule_UnequipModule
    {
        public int submarineSerialId;
        public string moduleId;
        public int slotIndex;
    }
}
