namespace DraviBex.SharedLogic.Modules
{
    public class BattleResultsModule
    {
    }
}
