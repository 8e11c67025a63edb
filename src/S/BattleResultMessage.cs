/*
 * Declares a class with no members; any instance holds no state.
 */
namespace S
{
    public class BattleResultMessage
    {
    }
}
