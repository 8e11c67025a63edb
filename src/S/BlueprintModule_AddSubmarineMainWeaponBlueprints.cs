/*
 * Four fields: integer tier and amount, string source and item id.
 */
namespace S
{
    public class BlueprintModule_AddSubmarineMainWeaponBlueprints
    {
        public int tier;
        public int amount;
        public string source;
        public string itemId;
    }
}
