/*
 * Wraps one EnergyState value in its energyState field, null by default.
 */
namespace S
{
    public class EnergyModule_AddEnergyState
    {
        public EnergyState energyState;
    }
}
