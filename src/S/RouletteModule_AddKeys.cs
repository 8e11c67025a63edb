/*
 * Carries an int amount with a source string and an item id string.
 */
namespace S
{
    public class RouletteModule_AddKeys
    {
        public int amount;
        public string source;
        public string itemId;
    }
}
