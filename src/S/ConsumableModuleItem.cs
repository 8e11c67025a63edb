/*
 * Holds a single item id string, left null until it is set.
 */
namespace S
{
    public class ConsumableModuleItem
    {
        public string ItemId;
    }
}
