// Stand-in for the game server's league service: the leagues, divisions and season of the players who logged in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
    /// <summary>
    /// The players who logged in, each with a league level and a score. A league is the players
    /// of one level, split into divisions of 25 in the order they first logged in; ranks go by
    /// score (the earlier arrival first on a tie). A season lasts 7 days.
    /// </summary>
    public static class LeagueServer
    {
        public const int DivisionSize = 25;
        public static readonly TimeSpan SeasonLength = TimeSpan.FromDays(7);

        /// <summary>
        /// The league level and score of a player at its first login.
        /// </summary>
        public static int LeagueLevel;
        public static int Score;

        /// <summary>
        /// When not set, the season ends 7 days after the first login since the last reset.
        /// </summary>
        public static DateTime? SeasonEnd;

        /// <summary>
        /// The ended seasons a login answers, less those the client claimed.
        /// </summary>
        public static readonly List<EndedSeason> EndedSeasons = new List<EndedSeason>();

        private static readonly List<Player> Players = new List<Player>();
        private static DateTime? _seasonStart;

        public static DateTime CurrentSeasonEnd
        {
            get
            {
                if (SeasonEnd.HasValue)
                {
                    return SeasonEnd.Value;
                }
                if (!_seasonStart.HasValue)
                {
                    _seasonStart = DateTime.UtcNow;
                }
                return _seasonStart.Value + SeasonLength;
            }
        }

        public static DateTime CurrentSeasonStart
        {
            get { return CurrentSeasonEnd - SeasonLength; }
        }

        /// <summary>
        /// Logs in another player with a league level and a score; returns its id.
        /// </summary>
        public static Guid AddPlayer(string name, int leagueLevel, int score)
        {
            var id = Guid.NewGuid();
            SetPlayer(id, name, leagueLevel, score);
            return id;
        }

        /// <summary>
        /// Sets a player's name, league level and score, logging it in when it is new.
        /// </summary>
        public static void SetPlayer(Guid id, string name, int leagueLevel, int score)
        {
            var player = Find(id) ?? Arrive(id);
            player.Name = name;
            player.LeagueLevel = leagueLevel;
            player.Score = score;
        }

        /// <summary>
        /// A logged-in player's name, league level and score; null for one that never logged in.
        /// </summary>
        public static Standing GetStanding(Guid id)
        {
            var player = Find(id);
            return player == null ? null : player.ToStanding();
        }

        public static void Reset()
        {
            LeagueLevel = 0;
            Score = 0;
            SeasonEnd = null;
            EndedSeasons.Clear();
            Players.Clear();
            _seasonStart = null;
        }

        internal static LoginReply Login(Guid id, LoginRequest request)
        {
            var player = Find(id);
            if (player == null)
            {
                player = Arrive(id);
                player.LeagueLevel = LeagueLevel;
                player.Score = Score;
            }
            player.Name = request.PlayerName ?? "";
            var claimed = new HashSet<int>(request.ClaimedSeasons ?? new List<int>());
            var standing = player.ToStanding();
            return new LoginReply
            {
                Player = new PlayerInfo
                {
                    PlayerId = standing.PlayerId,
                    Name = standing.Name,
                    LeagueLevel = standing.LeagueLevel,
                    Score = standing.Score,
                    UnclaimedRewards = EndedSeasons.Where(s => !claimed.Contains(s.Season)).ToList()
                },
                SeasonStart = CurrentSeasonStart,
                SeasonEnd = CurrentSeasonEnd
            };
        }

        internal static RanksReply DivisionRanks(Guid id, int count)
        {
            var player = Find(id);
            if (player == null)
            {
                return new RanksReply();
            }
            var league = Players.Where(p => p.LeagueLevel == player.LeagueLevel).OrderBy(p => p.Arrival).ToList();
            var division = league.Skip(league.IndexOf(player) / DivisionSize * DivisionSize).Take(DivisionSize);
            return Ranks(player, division, count);
        }

        internal static RanksReply LeagueTop(Guid id, int count)
        {
            var player = Find(id);
            return player == null ? new RanksReply() : Ranks(player, Players.Where(p => p.LeagueLevel == player.LeagueLevel), count);
        }

        internal static RanksReply GlobalTop(Guid id, int count)
        {
            var player = Find(id);
            return player == null ? new RanksReply() : Ranks(player, Players, count);
        }

        private static RanksReply Ranks(Player player, IEnumerable<Player> players, int count)
        {
            var ranked = players.OrderByDescending(p => p.Score).ThenBy(p => p.Arrival).ToList();
            return new RanksReply
            {
                Ranks = ranked.Take(count).Select(p => p.ToStanding()).ToList(),
                Place = ranked.IndexOf(player) + 1
            };
        }

        private static Player Find(Guid id)
        {
            return Players.FirstOrDefault(p => p.Id == id);
        }

        private static Player Arrive(Guid id)
        {
            var player = new Player { Id = id, Name = "", Arrival = Players.Count };
            Players.Add(player);
            return player;
        }

        private class Player
        {
            public Guid Id;
            public string Name;
            public int LeagueLevel;
            public int Score;
            public int Arrival;

            public Standing ToStanding()
            {
                return new Standing { PlayerId = Id, Name = Name, LeagueLevel = LeagueLevel, Score = Score };
            }
        }

        public class EndedSeason
        {
            public int Season;
            public int LeagueLevel;
            public int DivisionPlace;
            public int LeaguePlace;
            public int GlobalPlace;
            public int LeagueChange;
            public long Score;
        }

        public class LoginRequest
        {
            public string PlayerName;
            public string FacebookId;
            public List<int> ClaimedSeasons;
        }

        public class LoginReply
        {
            public PlayerInfo Player;
            public DateTime SeasonStart;
            public DateTime SeasonEnd;
        }

        public class RanksRequest
        {
            public int Count;
        }

        public class RanksReply
        {
            public List<Standing> Ranks = new List<Standing>();
            /// <summary>
            /// The asking player's place, from 1; 0 where it has none.
            /// </summary>
            public int Place;
        }

        public class Standing
        {
            public Guid PlayerId;
            public string Name;
            public int LeagueLevel;
            public long Score;
        }

        public class PlayerInfo : Standing
        {
            public List<EndedSeason> UnclaimedRewards;
        }
    }
}
