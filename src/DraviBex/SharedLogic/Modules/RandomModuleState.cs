namespace DraviBex.SharedLogic.Modules
{
    public class RandomModuleState
    {
    }
}
