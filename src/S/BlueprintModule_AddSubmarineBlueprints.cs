/*
 * Holds a blueprint type, tier, amount, source string and item id.
 */
namespace S
{
    public class BlueprintModule_AddSubmarineBlueprints
    {
        public SubmarineBlueprintType blueprintType;
        public int tier;
        public int amount;
        public string source;
        public string itemId;
    }
}
