namespace DraviBex.Leagues
{
    public class LeaguesClient
    {
    }
}
