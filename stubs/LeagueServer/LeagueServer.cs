// Stand-in for the league server: it answers a login from what a test set on it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Servers
{
    public static class LeagueServer
    {
        public static int LeagueLevel;
        public static int Score;
        /// <summary>When not set, a season ends a week after the login.</summary>
        public static DateTime? SeasonEnd;
        public static readonly List<EndedSeason> EndedSeasons = new List<EndedSeason>();

        public static Guid PlayerId { get; private set; }
        public static string PlayerName { get; private set; }

        public static void Reset()
        {
            LeagueLevel = 0;
            Score = 0;
            SeasonEnd = null;
            EndedSeasons.Clear();
            PlayerId = Guid.Empty;
            PlayerName = null;
        }

        /// <summary>
        /// Answers at once with the ended seasons that are not among the claimed ones.
        /// </summary>
        public static void Login(Guid playerId, string playerName, IEnumerable<int> claimedSeasons, Action<Answer> onAnswer)
        {
            PlayerId = playerId;
            PlayerName = playerName;
            var claimed = new HashSet<int>(claimedSeasons ?? Enumerable.Empty<int>());
            onAnswer(new Answer
            {
                LeagueLevel = LeagueLevel,
                Score = Score,
                SeasonEnd = SeasonEnd ?? DateTime.UtcNow.AddDays(7),
                UnclaimedSeasons = EndedSeasons.Where(s => !claimed.Contains(s.Season)).ToList()
            });
        }

        public class EndedSeason
        {
            public int Season;
            public int LeagueLevel;
            public int DivisionPlace;
        }

        public class Answer
        {
            public int LeagueLevel;
            public int Score;
            public DateTime SeasonEnd;
            public List<EndedSeason> UnclaimedSeasons;
        }
    }
}
