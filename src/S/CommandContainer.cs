/*
 * Pairs an integer command id with a raw byte array payload.
 */
namespace S
{
    public class CommandContainer
    {
        public int CommandId;
        public byte[] CommandData;
    }
}
