namespace DraviBex.SharedLogic.Modules
{
    public class LeaguesState
    {
    }
}
