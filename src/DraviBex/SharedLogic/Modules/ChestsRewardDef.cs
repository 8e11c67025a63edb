namespace DraviBex.SharedLogic.Modules
{
    public class ChestsRewardDef
    {
    }
}
