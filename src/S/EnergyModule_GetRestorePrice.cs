/*
 * Carries just an energy type field, which is Boat unless set otherwise.
 */
namespace S
{
    public class EnergyModule_GetRestorePrice
    {
        public EnergyType energyType;
    }
}
