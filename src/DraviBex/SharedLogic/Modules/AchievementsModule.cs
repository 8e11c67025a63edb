namespace DraviBex.SharedLogic.Modules
{
    public class AchievementsModule
    {
    }
}
