/*
 * Holds one chest id string; it carries nothing else.
 */
namespace S
{
    public class ChestModule_GiveChestById
    {
        public string chestId;
    }
}
