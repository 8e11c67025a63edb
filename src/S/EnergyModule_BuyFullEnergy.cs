/*
 * Pairs an energy type with a long time value of unstated unit.
 */
namespace S
{
    public class EnergyModule_BuyFullEnergy
    {
        public EnergyType energyType;
        public long time;
    }
}
