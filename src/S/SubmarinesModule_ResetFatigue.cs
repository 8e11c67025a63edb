/*
 * Carries a slot index and an isFree flag, and holds no logic.
 */
namespace S
{
    public class SubmarinesModule_ResetFatigue
    {
        public int slotIndex;
        public bool isFree;
    }
}
