/*
 * Carries one int slot index and holds no logic of its own.
 */
namespace S
{
    public class SubmarinesModule_RecalcFatigue
    {
        public int slotIndex;
    }
}
