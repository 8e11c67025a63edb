/*
 * Holds only an integer slot number, which is zero by default.
 */
namespace S
{
    public class AchievementsModule_UnequipAchievement
    {
        public int slot;
    }
}
