namespace DraviBex.Leagues
{
    /// <summary>
    /// What the leagues framework asks of the game.
    /// </summary>
    public interface ILeaguesConcreteGameInterface
    {
        /// <summary>
        /// The localization key of the league's name at that level.
        /// </summary>
        string GetLeagueName(int leagueLevel);
    }
}
