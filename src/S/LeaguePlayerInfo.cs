namespace S
{
    public class LeaguePlayerInfo
    {
    }
}
