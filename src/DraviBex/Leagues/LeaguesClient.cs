using System;
using System.Collections.Generic;
using System.Linq;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using MessagePack;
using PlayerProfile.Sources;
using S;
using Servers;
using UnityDI;

namespace DraviBex.Leagues
{
    /// <summary>
    /// The player's link to the league service of the game server. A login sends the player and
    /// the claimed seasons, and the answer brings the league, the score, the season and the
    /// unclaimed season rewards; an update asks for the division, the league top and the global
    /// top with the player's place in each.
    /// </summary>
    public class LeaguesClient
    {
        public int _topAmountDivision = 25;
        public int _topAmountGlobal = 100;

        public bool IsInitialized { get; private set; }

        public Guid PlayerId { get; private set; }

        public string PlayerName { get; private set; }

        public string FacebookId { get; private set; }

        public DateTime SeasonStart { get; private set; }

        public DateTime SeasonEnd { get; private set; }

        /// <summary>
        /// The player as the last login answered; null before.
        /// </summary>
        public LeaguePlayerInfo PlayerInfo { get; private set; }

        public LeaguePlayerInfo[] DivisionRanks { get; private set; }

        public LeaguePlayerInfo[] LeagueRanks { get; private set; }

        public LeaguePlayerInfo[] GlobalRanks { get; private set; }

        /// <summary>
        /// The player's places, from 1; 0 where it has none.
        /// </summary>
        public int DivisionRank { get; private set; }

        public int LeagueRank { get; private set; }

        public int GlobalRank { get; private set; }

        public event Action<LeaguePlayerInfo> PlayerInfoUpdated;

        public event Action DivisionRanksUpdated;

        public event Action LeagueRanksUpdated;

        public event Action GlobalRanksUpdated;

        public void Login(Guid playerId, string playerName, string facebookId)
        {
            PlayerId = playerId;
            PlayerName = playerName;
            FacebookId = facebookId;
            var leaguesModule = ContainerHolder.Container.Resolve<LeaguesModule>();
            var request = new LoginRequest
            {
                PlayerName = playerName,
                FacebookId = facebookId,
                ClaimedSeasons = leaguesModule != null ? leaguesModule.ClaimedSeasons.ToList() : new List<int>()
            };
            Queue.SendRequest(GameServer.LeagueLoginRequest, request, (response, data) => OnLogin(MessagePackSerializer.Deserialize<LoginAnswer>(data.Data)));
        }

        /// <summary>
        /// Asks for the three rank lists; each raises its event when it comes.
        /// </summary>
        public void Update()
        {
            AskRanks(GameServer.LeagueDivisionRanksRequest, _topAmountDivision, (ranks, place) =>
            {
                DivisionRanks = ranks;
                DivisionRank = place;
                Raise(DivisionRanksUpdated);
            });
            AskRanks(GameServer.LeagueTopRequest, _topAmountDivision, (ranks, place) =>
            {
                LeagueRanks = ranks;
                LeagueRank = place;
                Raise(LeagueRanksUpdated);
            });
            AskRanks(GameServer.LeagueGlobalTopRequest, _topAmountGlobal, (ranks, place) =>
            {
                GlobalRanks = ranks;
                GlobalRank = place;
                Raise(GlobalRanksUpdated);
            });
        }

        private static RequestQueue Queue
        {
            get { return ContainerHolder.Container.Resolve<RequestQueue>(); }
        }

        private void OnLogin(LoginAnswer answer)
        {
            IsInitialized = true;
            SeasonStart = answer.SeasonStart;
            SeasonEnd = answer.SeasonEnd;
            PlayerInfo = answer.Player;
            // The public profile carries the league standing.
            var profileClient = ContainerHolder.Container.Resolve<PlayerProfileClient>();
            if (profileClient != null)
            {
                profileClient.SendProfile();
            }
            if (PlayerInfoUpdated != null)
            {
                PlayerInfoUpdated(answer.Player);
            }
        }

        private void AskRanks(string request, int count, Action<LeaguePlayerInfo[], int> onRanks)
        {
            Queue.SendRequest(request, new RanksRequest { Count = count }, (response, data) =>
            {
                var answer = MessagePackSerializer.Deserialize<RanksAnswer>(data.Data);
                onRanks(answer.Ranks ?? new LeaguePlayerInfo[0], answer.Place);
            });
        }

        private static void Raise(Action handler)
        {
            if (handler != null)
            {
                handler();
            }
        }

        public class LoginRequest
        {
            public string PlayerName;
            public string FacebookId;
            public List<int> ClaimedSeasons;
        }

        public class LoginAnswer
        {
            public LeaguePlayerInfo Player;
            public DateTime SeasonStart;
            public DateTime SeasonEnd;
        }

        public class RanksRequest
        {
            public int Count;
        }

        public class RanksAnswer
        {
            public LeaguePlayerInfo[] Ranks;
            public int Place;
        }
    }
}
