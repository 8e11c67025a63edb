/*
 * Holds one integer chest rarity, which is zero when left unset.
 */
namespace S
{
    public class ChestModule_GiveChestByRarity
    {
        public int chestRarity;
    }
}
