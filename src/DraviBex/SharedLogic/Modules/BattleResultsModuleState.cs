namespace DraviBex.SharedLogic.Modules
{
    public class BattleResultsModuleState
    {
    }
}
