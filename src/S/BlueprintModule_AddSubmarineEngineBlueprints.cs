/*
 * Holds a tier, an amount, a source string and item id.
 */
namespace S
{
    public class BlueprintModule_AddSubmarineEngineBlueprints
    {
        public int tier;
        public int amount;
        public string source;
        public string itemId;
    }
}
