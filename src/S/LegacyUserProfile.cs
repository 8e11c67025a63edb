/*
 * A class with no members, used as the type of PlanetCommanderStateLogic_SetState.newState.
 */
namespace S
{
    public class LegacyUserProfile
    {
    }
}
