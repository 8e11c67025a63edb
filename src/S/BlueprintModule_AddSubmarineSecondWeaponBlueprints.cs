/*
 * Tier and amount integers plus source and item id strings.
 */
namespace S
{
    public class BlueprintModule_AddSubmarineSecondWeaponBlueprints
    {
        public int tier;
        public int amount;
        public string source;
        public string itemId;
    }
}
