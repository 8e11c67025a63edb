namespace DraviBex.SharedLogic.Modules
{
    public class RateGameState
    {
    }
}
