/*
 * Carries both teams' final scores and the battle end type string.
 */
namespace PlanetCommanderPlugin.DataTypes
{
    public class FinishMatch
    {
        public int Team0Score;
        public int Team1Score;
        public string BattleEndType;
    }
}
