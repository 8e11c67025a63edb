namespace DraviBex.SharedLogic.Modules
{
    public class AchievementsModuleState
    {
    }
}
