/*
 * Names one stored item by its int serial id, with no logic of its own.
 */
namespace S
{
    public class StorageModule_RemoveItem
    {
        public int serialId;
    }
}
