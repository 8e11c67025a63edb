/*
 * Carries the time zone as one plain int and holds no logic.
 */
namespace S
{
    public class PlayerIdentity_SetTimeZone
    {
        public int timezone;
    }
}
