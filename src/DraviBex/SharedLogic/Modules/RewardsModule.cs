namespace DraviBex.SharedLogic.Modules
{
    public class RewardsModule
    {
    }
}
