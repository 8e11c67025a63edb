/*
 * Carries tier, amount, source and item id; numbers default to zero.
 */
namespace S
{
    public class BlueprintModule_AddSubmarineHullBlueprints
    {
        public int tier;
        public int amount;
        public string source;
        public string itemId;
    }
}
