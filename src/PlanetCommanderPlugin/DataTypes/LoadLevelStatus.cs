/*
 * Counts loaded players against total players, both plain integer fields.
 */
namespace PlanetCommanderPlugin.DataTypes
{
    public class LoadLevelStatus
    {
        public int LoadedPlayers;
        public int TotalPlayers;
    }
}
