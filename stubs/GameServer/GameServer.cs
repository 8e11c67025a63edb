// Stand-in for the game server: sessions, leagues, public profiles and social-id bindings behind the client's request queue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MessagePack;
using MessagePack.Resolvers;

namespace Servers
{
    /// <summary>
    /// Answers the client's requests, whose bodies and answers are MessagePack maps, from what it
    /// was sent: one session a player (a newer one makes the older wrong), the leagues of the
    /// players who logged in (<see cref="LeagueServer"/>), the public profiles they sent and the
    /// social ids they bound. Test calls make it unreachable, silent or failing as the real one can.
    /// </summary>
    public static class GameServer
    {
        public const string InitRequest = "Init";
        public const string LeagueLoginRequest = "LeagueLogin";
        public const string LeagueDivisionRanksRequest = "LeagueDivisionRanks";
        public const string LeagueTopRequest = "LeagueTop";
        public const string LeagueGlobalTopRequest = "LeagueGlobalTop";
        public const string StoreProfileRequest = "StoreProfile";
        public const string GetProfilesRequest = "GetProfiles";
        public const string SetFacebookIdRequest = "SetFacebookId";
        public const string GetProfileByFacebookIdRequest = "GetProfileByFacebookId";

        /// <summary>
        /// When set, no request reaches the server.
        /// </summary>
        public static bool Offline;

        /// <summary>
        /// When set, requests are carried out but answered by nothing.
        /// </summary>
        public static bool HoldReplies;

        public static bool Maintenance;

        /// <summary>
        /// The lowest client version served (for example "1.1"); null serves all.
        /// </summary>
        public static string MinimumVersion;

        /// <summary>
        /// When set, every request is answered with a hash mismatch.
        /// </summary>
        public static bool HashMismatch;

        /// <summary>
        /// The version of the definitions the server holds; a session starts with it.
        /// </summary>
        public static int DefinitionsVersion { get; private set; }

        private static readonly Dictionary<Guid, Guid> Sessions = new Dictionary<Guid, Guid>();
        private static readonly Dictionary<Guid, byte[]> Profiles = new Dictionary<Guid, byte[]>();
        private static readonly Dictionary<string, Guid> SocialOwners = new Dictionary<string, Guid>();
        private static readonly Dictionary<Guid, byte[]> UserProfiles = new Dictionary<Guid, byte[]>();

        private static readonly Dictionary<string, Func<Guid, byte[], object>> Handlers = new Dictionary<string, Func<Guid, byte[], object>>
        {
            { LeagueLoginRequest, (player, body) => LeagueServer.Login(player, Read<LeagueServer.LoginRequest>(body)) },
            { LeagueDivisionRanksRequest, (player, body) => LeagueServer.DivisionRanks(player, Read<LeagueServer.RanksRequest>(body).Count) },
            { LeagueTopRequest, (player, body) => LeagueServer.LeagueTop(player, Read<LeagueServer.RanksRequest>(body).Count) },
            { LeagueGlobalTopRequest, (player, body) => LeagueServer.GlobalTop(player, Read<LeagueServer.RanksRequest>(body).Count) },
            { StoreProfileRequest, StoreProfile },
            { GetProfilesRequest, (player, body) => GetProfiles(Read<ProfilesRequest>(body)) },
            { SetFacebookIdRequest, (player, body) => SetFacebookId(player, Read<SocialRequest>(body).SetFacebookIdRequest) },
            { GetProfileByFacebookIdRequest, (player, body) => GetProfileByFacebookId(Read<SocialRequest>(body).GetProfileByFacebookIdRequest) }
        };

        /// <summary>
        /// Starts a session for the player as a client's init does, which makes any older one
        /// wrong (a second client); returns its id.
        /// </summary>
        public static Guid OpenSession(Guid playerId)
        {
            var session = Guid.NewGuid();
            Sessions[playerId] = session;
            return session;
        }

        /// <summary>
        /// New definitions: clients whose session started with older ones are told to update.
        /// </summary>
        public static void PublishDefinitions()
        {
            DefinitionsVersion++;
        }

        /// <summary>
        /// Keeps a public profile for the player as if its client had sent it (any object whose
        /// public members are the profile's, such as the game's own profile type).
        /// </summary>
        public static void SetProfile(Guid playerId, object profile)
        {
            Profiles[playerId] = Write(profile);
        }

        public static bool HasProfile(Guid playerId)
        {
            return Profiles.ContainsKey(playerId);
        }

        /// <summary>
        /// Binds a social id to the player as if that player's client had sent it.
        /// </summary>
        public static void BindSocialId(string socialId, Guid playerId)
        {
            SocialOwners[socialId] = playerId;
        }

        /// <summary>
        /// The player the social id is bound to; null for an id nobody bound.
        /// </summary>
        public static Guid? SocialIdOwner(string socialId)
        {
            Guid owner;
            return socialId != null && SocialOwners.TryGetValue(socialId, out owner) ? owner : (Guid?)null;
        }

        /// <summary>
        /// Keeps the player's whole profile (any object whose public members are the game's
        /// UserProfile's), which a lookup by social id answers with.
        /// </summary>
        public static void SetUserProfile(Guid playerId, object profile)
        {
            UserProfiles[playerId] = Write(profile);
        }

        /// <summary>
        /// Clears the sessions, the profiles, the leagues and every test setting.
        /// </summary>
        public static void Reset()
        {
            Offline = false;
            HoldReplies = false;
            Maintenance = false;
            MinimumVersion = null;
            HashMismatch = false;
            DefinitionsVersion = 0;
            Sessions.Clear();
            Profiles.Clear();
            SocialOwners.Clear();
            UserProfiles.Clear();
            LeagueServer.Reset();
        }

        /// <summary>
        /// Carries out a request and answers it; null when replies are held. Throws an
        /// <see cref="IOException"/> when the server is offline.
        /// </summary>
        public static Reply Send(Request request)
        {
            if (Offline)
            {
                throw new IOException("The game server is unreachable");
            }
            var reply = Answer(request);
            return HoldReplies ? null : reply;
        }

        private static Reply Answer(Request request)
        {
            if (Maintenance)
            {
                return new Reply { Status = Status.Maintenance };
            }
            if (MinimumVersion != null && CompareVersions(request.ClientVersion, MinimumVersion) < 0)
            {
                return new Reply { Status = Status.OldVersion, Message = "The lowest version served is " + MinimumVersion };
            }
            if (request.Name == InitRequest)
            {
                return new Reply { SessionId = OpenSession(request.PlayerId), DefinitionsVersion = DefinitionsVersion };
            }
            Guid session;
            if (!Sessions.TryGetValue(request.PlayerId, out session) || session != request.SessionId)
            {
                return new Reply { Status = Status.WrongSession, Message = request.SessionId.ToString() };
            }
            if (request.DefinitionsVersion < DefinitionsVersion)
            {
                return new Reply { Status = Status.NewDefinitions };
            }
            if (HashMismatch)
            {
                return new Reply { Status = Status.HashMismatch, Message = "The profile hash of " + request.PlayerId + " differs from the server's" };
            }
            Func<Guid, byte[], object> handler;
            if (request.Name == null || !Handlers.TryGetValue(request.Name, out handler))
            {
                return new Reply { Status = Status.Error, Message = "Unknown request: " + request.Name };
            }
            try
            {
                var answer = handler(request.PlayerId, request.Body);
                return new Reply { SessionId = session, DefinitionsVersion = DefinitionsVersion, Data = answer == null ? null : Write(answer) };
            }
            catch (Exception e)
            {
                return new Reply { Status = Status.Error, Message = request.Name + ": " + e.Message };
            }
        }

        private static object StoreProfile(Guid playerId, byte[] body)
        {
            if (body == null || body.Length == 0)
            {
                throw new InvalidDataException("No profile sent");
            }
            Profiles[playerId] = body;
            return null;
        }

        /// <summary>
        /// The profiles in the order asked; a league player who sent none has one made of the
        /// name and standing it logged in with; any other id is not found.
        /// </summary>
        private static ProfilesReply GetProfiles(ProfilesRequest request)
        {
            var reply = new ProfilesReply { Found = true, Profiles = new List<byte[]>() };
            foreach (var id in request.Ids ?? new List<Guid>())
            {
                byte[] profile;
                if (!Profiles.TryGetValue(id, out profile))
                {
                    var standing = LeagueServer.GetStanding(id);
                    if (standing == null)
                    {
                        return new ProfilesReply { Found = false };
                    }
                    profile = Write(new LeagueProfile { PlayerId = id, Nick = standing.Name, League = standing.LeagueLevel, LeagueScore = standing.Score });
                }
                reply.Profiles.Add(profile);
            }
            return reply;
        }

        /// <summary>
        /// Binds the id to the player if nobody holds it, the player does or the bind is forced;
        /// else refuses with the holder's id.
        /// </summary>
        private static SocialBindReply SetFacebookId(Guid playerId, SocialBind request)
        {
            if (request == null || string.IsNullOrEmpty(request.FacebookId))
            {
                throw new InvalidDataException("No social id sent");
            }
            Guid owner;
            if (SocialOwners.TryGetValue(request.FacebookId, out owner) && owner != playerId && !request.Forced)
            {
                return new SocialBindReply { Success = false, NewPlayerId = owner.ToString() };
            }
            SocialOwners[request.FacebookId] = playerId;
            return new SocialBindReply { Success = true };
        }

        /// <summary>
        /// The whole profile of the player the id is bound to; not found for an unbound id or a
        /// holder whose profile the server lacks.
        /// </summary>
        private static SocialProfileReply GetProfileByFacebookId(SocialLookup request)
        {
            Guid owner;
            byte[] profile;
            if (request == null || request.FacebookId == null || !SocialOwners.TryGetValue(request.FacebookId, out owner) || !UserProfiles.TryGetValue(owner, out profile))
            {
                return new SocialProfileReply { ResultCode = SocialProfileCode.UserNotFound };
            }
            return new SocialProfileReply { ResultCode = SocialProfileCode.Success, Profile = profile };
        }

        private static int CompareVersions(string a, string b)
        {
            Version va, vb;
            if (Version.TryParse(a, out va) && Version.TryParse(b, out vb))
            {
                return va.CompareTo(vb);
            }
            return string.CompareOrdinal(a, b);
        }

        private static T Read<T>(byte[] body) where T : new()
        {
            return body == null || body.Length == 0 ? new T() : MessagePackSerializer.Deserialize<T>(body, ContractlessStandardResolver.Instance);
        }

        private static byte[] Write(object value)
        {
            return MessagePackSerializer.NonGeneric.Serialize(value.GetType(), value, ContractlessStandardResolver.Instance);
        }

        public enum Status
        {
            Ok,
            WrongSession,
            Maintenance,
            OldVersion,
            NewDefinitions,
            HashMismatch,
            Error
        }

        public class Request
        {
            public string Name;
            public Guid PlayerId;
            public Guid SessionId;
            public string ClientVersion;
            public int DefinitionsVersion;
            /// <summary>
            /// The request's MessagePack map.
            /// </summary>
            public byte[] Body;
        }

        public class Reply
        {
            public Status Status;
            /// <summary>
            /// The wrong session's id, the hash mismatch's details or the error's text.
            /// </summary>
            public string Message;
            public Guid SessionId;
            public int DefinitionsVersion;
            /// <summary>
            /// The answer's MessagePack map; null for a request that answers nothing.
            /// </summary>
            public byte[] Data;
        }

        public class ProfilesRequest
        {
            public List<Guid> Ids;
        }

        public class ProfilesReply
        {
            public bool Found;
            /// <summary>
            /// Each profile's MessagePack map, in the order asked.
            /// </summary>
            public List<byte[]> Profiles;
        }

        /// <summary>
        /// The body of the social-id requests: the one request it carries.
        /// </summary>
        public class SocialRequest
        {
            public SocialBind SetFacebookIdRequest;
            public SocialLookup GetProfileByFacebookIdRequest;
        }

        public class SocialBind
        {
            public string FacebookId;
            public bool Forced;
        }

        public class SocialLookup
        {
            public string FacebookId;
        }

        public class SocialBindReply
        {
            public bool Success;
            /// <summary>
            /// The holder of the id when the bind is refused.
            /// </summary>
            public string NewPlayerId;
        }

        public enum SocialProfileCode
        {
            Success,
            UserNotFound
        }

        public class SocialProfileReply
        {
            public SocialProfileCode ResultCode;
            /// <summary>
            /// The holder's whole profile as a MessagePack map.
            /// </summary>
            public byte[] Profile;
        }

        public class LeagueProfile
        {
            public Guid PlayerId;
            public string Nick;
            public int League;
            public long LeagueScore;
            public object[] Achievements = new object[0];
        }
    }
}
