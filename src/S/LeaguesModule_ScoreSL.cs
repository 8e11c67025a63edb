/*
 * Holds one score as a long, the same width as SeasonEndInfo.Score.
 */
namespace S
{
    public class LeaguesModule_ScoreSL
    {
        public long score;
    }
}
