using System;
using System.Collections.Generic;
using System.Linq;
using DraviBex.SharedLogic.Modules;
using S;
using Servers;
using UnityDI;

namespace DraviBex.Leagues
{
    /// <summary>
    /// The player's link to the league server: a login sends the player and the claimed seasons and
    /// the answer brings the league, the score, the season end and the unclaimed season rewards.
    /// </summary>
    public class LeaguesClient
    {
        public bool IsInitialized { get; private set; }

        public DateTime SeasonEnd { get; private set; }

        public event Action<LeaguePlayerInfo> PlayerInfoUpdated;

        public void Login(Guid playerId, string playerName, string facebookId)
        {
            var leaguesModule = ContainerHolder.Container.Resolve<LeaguesModule>();
            IEnumerable<int> claimedSeasons = leaguesModule != null ? leaguesModule.ClaimedSeasons : null;
            LeagueServer.Login(playerId, playerName, claimedSeasons, OnLogin);
        }

        private void OnLogin(LeagueServer.Answer answer)
        {
            IsInitialized = true;
            SeasonEnd = answer.SeasonEnd;
            var playerInfo = new LeaguePlayerInfo
            {
                LeagueLevel = answer.LeagueLevel,
                Score = answer.Score,
                UnclaimedRewards = answer.UnclaimedSeasons.Select(s => new SeasonEndInfo
                {
                    Season = s.Season,
                    LeagueLevel = s.LeagueLevel,
                    DivisionPlace = s.DivisionPlace
                }).ToList()
            };
            if (PlayerInfoUpdated != null)
            {
                PlayerInfoUpdated(playerInfo);
            }
        }
    }
}
