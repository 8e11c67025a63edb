/*
 * Carries a submarine serial id and a slot index, and holds no logic.
 */
namespace S
{
    public class SubmarinesModule_EquipSubmarine
    {
        public int serialId;
        public int slotIndex;
    }
}
