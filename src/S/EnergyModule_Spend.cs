/*
 * Pairs an energy type with an integer amount, zero by default.
 */
namespace S
{
    public class EnergyModule_Spend
    {
        public EnergyType energyType;
        public int amount;
    }
}
