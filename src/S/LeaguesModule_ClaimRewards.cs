/*
 * Holds a single SeasonEndInfo, the season's record of league level, places and score.
 */
namespace S
{
    public class LeaguesModule_ClaimRewards
    {
        public SeasonEndInfo seasonEndInfo;
    }
}
