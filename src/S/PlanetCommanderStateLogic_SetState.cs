/*
 * Carries a LegacyUserProfile, a class with no members, as its newState.
 */
namespace S
{
    public class PlanetCommanderStateLogic_SetState
    {
        public LegacyUserProfile newState;
    }
}
