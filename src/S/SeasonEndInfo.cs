namespace S
{
    /// <summary>
    /// A season's end for the player: the league level reached and the place in the division.
    /// </summary>
    public class SeasonEndInfo
    {
        public int Season;
        public int LeagueLevel;
        public int DivisionPlace;
    }
}
