/*
 * Pairs a submarine serial id with one module id string.
 */
namespace S
{
    public class ConsumableModule_ConsumeModule
    {
        public int submarineSerialId;
        public string moduleId;
    }
}
