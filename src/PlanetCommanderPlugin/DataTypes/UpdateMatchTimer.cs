/*
 * Carries a time, both team scores and a sudden-death flag together.
 */
namespace PlanetCommanderPlugin.DataTypes
{
    public class UpdateMatchTimer
    {
        public int Time;
        public int Team0Score;
        public int Team1Score;
        public bool SuddenDeath;
    }
}
