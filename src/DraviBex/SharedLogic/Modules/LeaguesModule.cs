namespace DraviBex.SharedLogic.Modules
{
    public class LeaguesModule
    {
    }
}
