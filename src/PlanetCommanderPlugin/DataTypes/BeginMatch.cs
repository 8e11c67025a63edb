/*
 * Holds a per-kill points list and a round duration value.
 */
using System.Collections.Generic;

namespace PlanetCommanderPlugin.DataTypes
{
    public class BeginMatch
    {
        public List<int> PointsPerKill;
        public int RoundDuration;
    }
}
