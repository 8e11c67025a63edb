namespace DraviBex.SharedLogic.Modules
{
    public class PerksModuleState
    {
    }
}
