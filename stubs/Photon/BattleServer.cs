// Stands in for the battle server (the Photon plugin of the match): it answers the client's messages and runs the match clock.
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using MessagePack.Resolvers;
using UnityEngine;

namespace Servers
{
    /// <summary>
    /// Reads the client's messages (formatter-table bytes: maps of the payloads' field names) and
    /// answers a frame later in the same form: LevelLoaded gets LoadLevelStatus and
    /// ReportNeedBotMmTier; RequestBots makes those bots join, then BeginMatch and StartMatch; from
    /// then on UpdateMatchTimer each second down from the MatchTime sent, with the scores held, and
    /// FinishMatch at 0. The scores change only by a test's call, as the plugin's scoring would.
    /// </summary>
    public static class BattleServer
    {
        public const byte ClientMessageEventCode = 1;
        public const byte ServerMessageEventCode = 2;
        public const string TimeOut = "TimeOut";

        /// <summary>
        /// The team the next player who joins is put on.
        /// </summary>
        public static int LocalTeam;

        /// <summary>
        /// The bot tier asked for.
        /// </summary>
        public static int BotTier = 1;

        private static readonly List<string> _received = new List<string>();
        private static readonly List<PhotonPlayer> _bots = new List<PhotonPlayer>();
        private static readonly List<Action> _next = new List<Action>();
        private static Room _room;
        private static int _members;
        private static double _startTime;
        private static int _secondsSent;

        /// <summary>
        /// The payloads received, by name, in order.
        /// </summary>
        public static IReadOnlyList<string> Received
        {
            get { return _received; }
        }

        public static IReadOnlyList<PhotonPlayer> Bots
        {
            get { return _bots; }
        }

        public static int MatchTime { get; private set; }

        public static List<int> PointsPerKill { get; private set; } = new List<int>();

        public static bool Started { get; private set; }

        public static bool Finished { get; private set; }

        public static int Team0Score { get; private set; }

        public static int Team1Score { get; private set; }

        /// <summary>
        /// The plugin's scoring: the scores sent from now on.
        /// </summary>
        public static void SetScore(int team0, int team1)
        {
            Team0Score = team0;
            Team1Score = team1;
        }

        /// <summary>
        /// Delivers the bytes to the client at once as a server message.
        /// </summary>
        public static void Send(byte[] message)
        {
            PhotonNetwork.Deliver(ServerMessageEventCode, message, 0);
        }

        internal static void Join(Room room, PhotonPlayer member)
        {
            _room = room;
            Place(member, LocalTeam);
        }

        internal static void Leave()
        {
            Clear();
        }

        internal static void Receive(byte eventCode, object content, int senderId)
        {
            var message = eventCode == ClientMessageEventCode && content is byte[] bytes
                ? MessagePackSerializer.Deserialize<object>(bytes, ContractlessStandardResolver.Instance) as IDictionary<object, object>
                : null;
            if (message == null)
            {
                Debug.LogWarning("Battle server: an event it does not read (" + eventCode + ")");
                return;
            }
            foreach (var payload in message.Where(p => p.Value != null))
            {
                var name = (string)payload.Key;
                var body = payload.Value as IDictionary<object, object>;
                _received.Add(name);
                if (name == "LevelLoaded")
                {
                    MatchTime = Convert.ToInt32(body["MatchTime"]);
                    PointsPerKill = body["PointsPerKill"] is object[] points ? points.Select(Convert.ToInt32).ToList() : new List<int>();
                    _next.Add(() =>
                    {
                        Reply("LoadLevelStatus", new object[] { null, 1, 1 });
                        Reply("ReportNeedBotMmTier", new Dictionary<string, object> { { "MmTier", BotTier } });
                    });
                }
                else if (name == "RequestBots")
                {
                    var bots = body["BotDatas"] as object[] ?? new object[0];
                    _next.Add(() =>
                    {
                        foreach (IDictionary<object, object> bot in bots)
                        {
                            var member = new PhotonPlayer { ID = _members + 1, NickName = "Bot " + (_bots.Count + 1) };
                            member.CustomProperties["bot"] = true;
                            member.CustomProperties["submarine"] = bot.TryGetValue("SubmarineId", out var submarine) ? submarine as string : null;
                            Place(member, Balanced());
                            _bots.Add(member);
                            PhotonNetwork.AddPlayer(member);
                        }
                        Reply("BeginMatch", new object[] { null, PointsPerKill.Cast<object>().ToArray(), MatchTime });
                        Reply("StartMatch", new object[0]);
                        Started = true;
                        _startTime = Time.unscaledTime;
                    });
                }
            }
        }

        // Each frame: the answers due, then the clock.
        internal static void Tick()
        {
            var due = _next.ToArray();
            _next.Clear();
            foreach (var action in due)
            {
                action();
            }
            if (!Started || Finished || _room == null)
            {
                return;
            }
            var elapsed = (int)Math.Floor(Time.unscaledTime - _startTime + 1e-4);
            while (_secondsSent < elapsed && !Finished)
            {
                _secondsSent++;
                var left = Math.Max(0, MatchTime - _secondsSent);
                Reply("UpdateMatchTimer", new object[] { null, left, Team0Score, Team1Score, false });
                if (left == 0)
                {
                    Finished = true;
                    Reply("FinishMatch", new object[] { null, Team0Score, Team1Score, TimeOut });
                }
            }
        }

        public static void Reset()
        {
            Clear();
            LocalTeam = 0;
            BotTier = 1;
        }

        private static void Clear()
        {
            _received.Clear();
            _bots.Clear();
            _next.Clear();
            _room = null;
            _members = 0;
            _secondsSent = 0;
            MatchTime = 0;
            PointsPerKill = new List<int>();
            Started = false;
            Finished = false;
            Team0Score = 0;
            Team1Score = 0;
        }

        // Team and spawn point as ints; the spawn point is the member's place in its team.
        private static void Place(PhotonPlayer member, int team)
        {
            _members++;
            member.CustomProperties["team"] = team;
            member.CustomProperties["spid"] = PhotonNetwork.playerList.Count(p => p != member && Equals(p.CustomProperties["team"], team));
        }

        // The team with fewer members, team 0 on a tie.
        private static int Balanced()
        {
            var team0 = PhotonNetwork.playerList.Count(p => Equals(p.CustomProperties["team"], 0));
            return PhotonNetwork.playerList.Length - team0 < team0 ? 1 : 0;
        }

        private static void Reply(string payload, object body)
        {
            var message = new Dictionary<string, object> { { payload, body } };
            PhotonNetwork.Deliver(ServerMessageEventCode, MessagePackSerializer.Serialize<object>(message, ContractlessStandardResolver.Instance), 0);
        }
    }
}
