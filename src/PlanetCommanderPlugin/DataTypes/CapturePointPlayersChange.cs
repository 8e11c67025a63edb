/*
 * Pairs one capture point id with an array of player ids.
 */
namespace PlanetCommanderPlugin.DataTypes
{
    public class CapturePointPlayersChange
    {
        public int CapturePointId;
        public int[] PlayerIds;
    }
}
