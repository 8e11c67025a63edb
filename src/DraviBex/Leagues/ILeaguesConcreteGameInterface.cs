namespace DraviBex.Leagues
{
    public interface ILeaguesConcreteGameInterface
    {
    }
}
