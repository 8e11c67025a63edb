/*
 * Holds one energy type, defaulting to Boat, its sole value.
 */
namespace S
{
    public class EnergyModule_GetEnergyState
    {
        public EnergyType energyType;
    }
}
