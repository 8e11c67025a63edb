/*
 * Maps energy types to states in a dictionary that starts empty.
 */
using System.Collections.Generic;

namespace S
{
    public class EnergyModuleState
    {
        public Dictionary<EnergyType, EnergyState> States = new Dictionary<EnergyType, EnergyState>();
    }
}
