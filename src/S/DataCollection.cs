/*
 * Wraps a raw byte array in its Data field, null by default.
 */
namespace S
{
    public class DataCollection
    {
        public byte[] Data;
    }
}
