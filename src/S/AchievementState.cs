/*
 * An empty class with no members, so instances carry no data.
 */
namespace S
{
    public class AchievementState
    {
    }
}
