/*
 * Holds only an integer SerialId, which defaults to zero when unset.
 */
namespace S
{
    public class Item
    {
        public int SerialId;
    }
}
