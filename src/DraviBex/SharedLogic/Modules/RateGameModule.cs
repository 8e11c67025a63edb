namespace DraviBex.SharedLogic.Modules
{
    public class RateGameModule
    {
    }
}
