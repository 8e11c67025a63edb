/*
 * Pairs a module id string with an integer amount, zero by default.
 */
namespace S
{
    public class ConsumableModule_AddModule
    {
        public string moduleId;
        public int amount;
    }
}
