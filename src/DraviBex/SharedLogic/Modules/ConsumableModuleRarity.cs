/*
 * Rarity levels of a consumable module, declared from Common to Mythic.
 */
namespace DraviBex.SharedLogic.Modules
{
    public enum ConsumableModuleRarity
    {
        Common,
        Uncommon,
        Rare,
        Mythic
    }
}
