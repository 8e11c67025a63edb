/*
 * Fetches other players' profiles through the container's RequestQueue and builds the local
 * player's own profile from client modules. A list of ids goes out as a ProfilesRequest, and the
 * reply's ProfilesAnswer carries each profile as its own MessagePack bytes, which are decoded one
 * by one. The single-id Get wraps the list Get. CreateOwnProfile resolves each module from the
 * container and uses an empty or zero value where one is not resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraviBex.Leagues;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicBase;
using MessagePack;
using S;
using ServerShared.PlayerProfile;
using Servers;
using UnityDI;

namespace Submarines
{
    /// <summary>
    /// Reads players' public profiles from the game server, answering a frame after the ask, and
    /// makes the player's own from the modules.
    /// </summary>
    public class SubmarinesPlayerProfileClient
    {
        /// <summary>
        /// Answers false for a player without a profile.
        /// </summary>
        public void Get(Guid playerId, Action<bool, SubmarinesPlayerProfile> callback)
        {
            // profiles[0] is read only on success, and success requires exactly one profile for
            // the one id, so the index is in range.
            Get(new[] { playerId }, (success, profiles) => callback(success, success ? profiles[0] : null));
        }

        /// <summary>
        /// Answers the profiles in the order asked, or false when any player has none.
        /// </summary>
        public void Get(Guid[] playerIds, Action<bool, SubmarinesPlayerProfile[]> callback)
        {
            var queue = ContainerHolder.Container.Resolve<RequestQueue>();
            // The callback runs later from the queue, so the caller's callback is not run inside
            // this call.
            queue.SendRequest(GameServer.GetProfilesRequest, new ProfilesRequest { Ids = playerIds.ToList() }, (response, data) =>
            {
                var answer = MessagePackSerializer.Deserialize<ProfilesAnswer>(data.Data);
                // A reply counts as failed unless it is found and has one profile per asked id;
                // asking 3 ids and getting 2 profiles answers false with null.
                if (!answer.Found || answer.Profiles == null || answer.Profiles.Count != playerIds.Length)
                {
                    callback(false, null);
                    return;
                }
                // Each entry is deserialized separately, and the ids and profiles are matched by
                // position only.
                callback(true, answer.Profiles.Select(p => MessagePackSerializer.Deserialize<SubmarinesPlayerProfile>(p)).ToArray());
            });
        }

        /// <summary>
        /// The player's public profile: name, avatar, level, experience, premium days, title, worn
        /// medals and the league standing last heard from the server.
        /// </summary>
        public SubmarinesPlayerProfile CreateOwnProfile()
        {
            var container = ContainerHolder.Container;
            var identity = container.Resolve<PlayerIdentity>();
            var experience = container.Resolve<ExperienceModule>();
            var premium = container.Resolve<PremiumModule>();
            var titles = container.Resolve<PlayerTitlesModule>();
            var achievements = container.Resolve<AchievementsModule>();
            var leagues = container.Resolve<LeaguesClient>();
            var sharedLogic = container.Resolve<ISharedLogic>();
            // Starts from the device's UTC clock and switches to the shared time when it is
            // resolved, so premium days follow that clock where it exists.
            var now = DateTime.UtcNow;
            var sharedTime = container.Resolve<SharedTime>();
            if (sharedTime != null)
            {
                now = sharedTime.Now;
            }

            // Country, battle wins and most-played fields keep their defaults, so they stay 0 or
            // null here.
            var profile = new SubmarinesPlayerProfile
            {
                PlayerId = sharedLogic != null ? sharedLogic.PlayerId : Guid.Empty,
                Nick = identity != null ? identity.PlayerName : "",
                Avatar = identity != null && identity.Avatar != null ? identity.Avatar.Id : "",
                Level = experience != null ? experience.Level : 0,
                Exp = experience != null ? experience.Exp : 0,
                Premium = premium != null && premium.IsPremiumActive(now) ? Math.Max(1, premium.TimeToFinish(now).Days) : 0,
                Title = titles != null && titles.Title != null ? new PlayerTitle { DefId = titles.Title.Id } : null,
                Achievements = achievements != null ? achievements.GetEquippedAchievements() : new List<Achievement>()
            };
            // With no league standing, the four league fields stay 0.
            var standing = leagues != null ? leagues.PlayerInfo : null;
            if (standing != null)
            {
                profile.League = standing.LeagueLevel;
                // Only the current standing is known here, so the best league and best score
                // repeat the current values; for example level 4 with score 1200 gives MaxLeague 4
                // and BestLeagueScore 1200.
                profile.MaxLeague = standing.LeagueLevel;
                profile.LeagueScore = standing.Score;
                profile.BestLeagueScore = standing.Score;
            }
            return profile;
        }

        /// <summary>
        /// Request body listing the player ids to fetch, in the order the answers should follow.
        /// </summary>
        public class ProfilesRequest
        {
            public List<Guid> Ids;
        }

        /// <summary>
        /// Reply body: whether profiles were found, and each profile as separately serialized
        /// bytes.
        /// </summary>
        public class ProfilesAnswer
        {
            public bool Found;
            public List<byte[]> Profiles;
        }
    }
}
