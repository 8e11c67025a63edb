namespace S
{
    /// <summary>
    /// A season's end for the player: the league level reached, the places in the division, the
    /// league and the global top, the score, and the levels gained (negative when relegated).
    /// </summary>
    public class SeasonEndInfo
    {
        public int Season;
        public int LeagueLevel;
        public int DivisionPlace;
        public int LeaguePlace;
        public int GlobalPlace;
        public int LeagueChange;
        public long Score;
    }
}
