/*
 * Carries a single level name string; it is null until assigned.
 */
namespace PlanetCommanderPlugin.DataTypes
{
    public class LoadLevel
    {
        public string LevelName;
    }
}
