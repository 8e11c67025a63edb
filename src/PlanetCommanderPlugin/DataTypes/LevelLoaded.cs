/*
 * Holds a match time and a points-per-kill list, null until set.
 */
using System.Collections.Generic;

namespace PlanetCommanderPlugin.DataTypes
{
    public class LevelLoaded
    {
        public int MatchTime;
        public List<int> PointsPerKill;
    }
}
