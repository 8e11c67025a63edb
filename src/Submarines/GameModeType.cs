/*
 * Two states: a battle's mode is live, or no battle is being played.
 */
namespace Submarines
{
    public enum GameModeType
    {
        NoBattle,
        Battle
    }
}
