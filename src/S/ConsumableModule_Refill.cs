/*
 * Holds only a submarine serial id, an integer defaulting to zero.
 */
namespace S
{
    public class ConsumableModule_Refill
    {
        public int submarineSerialId;
    }
}
