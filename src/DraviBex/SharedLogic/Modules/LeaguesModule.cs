using System.Collections.Generic;
using System.Linq;
using DraviBex.SharedLogicBase;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class LeaguesModule : Module<LeaguesState>
    {
        /// <summary>
        /// The seasons whose rewards the player has claimed; the league server is told them.
        /// </summary>
        public List<int> ClaimedSeasons => State.ClaimedSeasons;

        /// <summary>
        /// The reward of the season's league for the place in the division: the one with the
        /// smallest Top that still covers the place, or null if the place gets none.
        /// </summary>
        public LeagueRewardDef GetRewardDef(SeasonEndInfo info)
        {
            return ContainerHolder.Container.Resolve<Definitions>().LeagueRewardDefs
                .Where(x => x.Level == info.LeagueLevel)
                .OrderBy(x => x.Top)
                .FirstOrDefault(x => x.Top >= info.DivisionPlace);
        }

        public bool IsClaimed(int season)
        {
            return State.ClaimedSeasons.Contains(season);
        }

        /// <summary>
        /// Marks the season claimed. No box is opened yet, so the result is null.
        /// </summary>
        public PirateBoxResult ClaimRewards(SeasonEndInfo seasonEndInfo)
        {
            if (!IsClaimed(seasonEndInfo.Season))
            {
                State.ClaimedSeasons.Add(seasonEndInfo.Season);
            }
            return null;
        }
    }
}
