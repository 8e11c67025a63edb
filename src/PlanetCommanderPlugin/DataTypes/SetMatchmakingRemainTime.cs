/*
 * Carries one integer Time value; the type gives no unit for it.
 */
namespace PlanetCommanderPlugin.DataTypes
{
    public class SetMatchmakingRemainTime
    {
        public int Time;
    }
}
