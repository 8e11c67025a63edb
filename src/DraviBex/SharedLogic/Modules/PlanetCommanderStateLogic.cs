/*
 * A module over a LegacyUserProfile whose SetState swaps in a whole new profile.
 */
using DraviBex.SharedLogicBase;
using S;

namespace DraviBex.SharedLogic.Modules
{
    public class PlanetCommanderStateLogic : Module<LegacyUserProfile>
    {
        public void SetState(LegacyUserProfile newState)
        {
            State = newState;
        }
    }
}
