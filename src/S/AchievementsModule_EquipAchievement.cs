/*
 * Pairs an achievement id string with an integer slot number.
 */
namespace S
{
    public class AchievementsModule_EquipAchievement
    {
        public string achievementId;
        public int slot;
    }
}
