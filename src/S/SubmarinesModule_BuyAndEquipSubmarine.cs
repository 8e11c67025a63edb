/*
 * Carries a submarine def id string and a slot index, and no logic.
 */
namespace S
{
    public class SubmarinesModule_BuyAndEquipSubmarine
    {
        public string submarineDefId;
        public int slotIndex;
    }
}
