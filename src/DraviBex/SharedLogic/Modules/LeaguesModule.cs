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

        private static Definitions Definitions => ContainerHolder.Container.Resolve<Definitions>();

        public LeagueDef GetLeagueDef(int level)
        {
            return Definitions.LeagueDefs.Find(x => x.Level == level);
        }

        /// <summary>
        /// The localization key of the league's name, or null for a level with no def.
        /// </summary>
        public string GetLeagueName(int level)
        {
            var def = GetLeagueDef(level);
            return def == null ? null : def.Name;
        }

        /// <summary>
        /// The share of the division promoted; 0 for a level with no def.
        /// </summary>
        public float GetUpCoeff(int level)
        {
            var def = GetLeagueDef(level);
            return def == null ? 0f : def.UpCoeff;
        }

        /// <summary>
        /// The share of the division relegated; 0 for a level with no def.
        /// </summary>
        public float GetDownCoeff(int level)
        {
            var def = GetLeagueDef(level);
            return def == null ? 0f : def.DownCoeff;
        }

        /// <summary>
        /// The rewards of the league level by Top, smallest first: every band, also those that a
        /// division of this size does not reach (the caller clamps the Tops to it).
        /// </summary>
        public LeagueRewardDef[] GetRewardDefs(int level, int divisionSize)
        {
            return Definitions.LeagueRewardDefs
                .Where(x => x.Level == level)
                .OrderBy(x => x.Top)
                .ToArray();
        }

        /// <summary>
        /// The reward of the season's league for the place in the division: the one with the
        /// smallest Top that still covers the place, or null if the place gets none.
        /// </summary>
        public LeagueRewardDef GetRewardDef(SeasonEndInfo info)
        {
            return GetRewardDefs(info.LeagueLevel, 0)
                .FirstOrDefault(x => x.Top >= info.DivisionPlace);
        }

        /// <summary>
        /// The box that the season's reward opens, or null if the place gets none.
        /// </summary>
        public PirateBoxChestDef GetRewardChest(SeasonEndInfo info)
        {
            var reward = GetRewardDef(info);
            return reward == null ? null : Definitions.PirateBoxChestDefs.Find(x => x.Id == reward.ChestId);
        }

        public bool IsClaimed(int season)
        {
            return State.ClaimedSeasons.Contains(season);
        }

        /// <summary>
        /// Marks the season claimed and opens the box of its reward. A season that gets no reward
        /// is only marked; a claimed season is refused and gives nothing. Both answer null.
        /// </summary>
        public PirateBoxResult ClaimRewards(SeasonEndInfo seasonEndInfo)
        {
            if (IsClaimed(seasonEndInfo.Season))
            {
                return null;
            }
            State.ClaimedSeasons.Add(seasonEndInfo.Season);
            var chest = GetRewardChest(seasonEndInfo);
            if (chest == null)
            {
                return null;
            }
            return ContainerHolder.Container.Resolve<SubmarineRouletteModule>().OpenBoxTyped(chest.Id, "League");
        }

        public void ScoreSL(long score)
        {
            State.Score += score;
        }
    }
}
