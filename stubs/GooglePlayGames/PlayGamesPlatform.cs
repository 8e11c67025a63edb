// Stands in for the Google Play Games platform: the device's Google account, set by a test, signs in when asked.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// The device holds no Google account until a test sets one. <see cref="Activate"/> makes the
    /// platform <c>Social.Active</c>; its local user's <c>Authenticate</c> signs the account in, or
    /// fails with <see cref="NoAccountMessage"/> (or the test's <see cref="SignInError"/>).
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        public const string NoAccountMessage = "No Google account on this device";

        private static string _accountId;
        private static string _accountName;
        private static ISocialPlatform _enginePlatform;

        /// <summary>
        /// When set, every sign-in fails with this message, account or not.
        /// </summary>
        public static string SignInError;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        private readonly LocalUser _localUser;

        private PlayGamesPlatform()
        {
            _localUser = new LocalUser();
        }

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        /// <summary>
        /// Puts a Google account on the device; a null id leaves none. Whoever was signed in is
        /// signed out.
        /// </summary>
        public static void SetDeviceAccount(string id, string name)
        {
            _accountId = id;
            _accountName = id == null ? null : name;
            Instance._localUser.SignedIn = false;
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            if (Social.Active != Instance)
            {
                _enginePlatform = Social.Active;
                Social.Active = Instance;
            }
            return Instance;
        }

        public bool IsAuthenticated()
        {
            return _localUser.SignedIn;
        }

        public void SignOut()
        {
            _localUser.SignedIn = false;
        }

        /// <summary>
        /// As a new process of the game: nobody signed in and the engine's own platform active;
        /// the device account and the test's error stay.
        /// </summary>
        public static void Restart()
        {
            Instance._localUser.SignedIn = false;
            if (Social.Active == Instance && _enginePlatform != null)
            {
                Social.Active = _enginePlatform;
            }
        }

        /// <summary>
        /// A restart on a device without an account or a test's error.
        /// </summary>
        public static void Reset()
        {
            Restart();
            _accountId = null;
            _accountName = null;
            SignInError = null;
        }

        private sealed class LocalUser : ILocalUser
        {
            public bool SignedIn;

            public bool authenticated
            {
                get { return SignedIn; }
            }

            public string id
            {
                get { return SignedIn ? _accountId : string.Empty; }
            }

            public string userName
            {
                get { return SignedIn ? _accountName : string.Empty; }
            }

            public void Authenticate(Action<bool, string> callback)
            {
                string error = SignInError ?? (_accountId == null ? NoAccountMessage : null);
                SignedIn = error == null;
                if (callback != null)
                {
                    callback(error == null, error ?? string.Empty);
                }
            }
        }
    }
}
