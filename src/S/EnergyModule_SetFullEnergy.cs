/*
 * Holds an energy type plus a long time value, unit unstated.
 */
namespace S
{
    public class EnergyModule_SetFullEnergy
    {
        public EnergyType energyType;
        public long time;
    }
}
