/*
 * Exercises device-account sign-in through GameRun and a fake GameServer:
 * PlayGamesPlatform.SetDeviceAccount plants an account, startup or SignIn.Login runs the sign-in,
 * and tests check which player the server binds the social id to, the GoogleLoginEnabled pref and
 * the screens shown. run.Start restarts the game but keeps prefs and server state, so tests also
 * check what survives a restart. The conflict tests first make another player the owner of g-100,
 * with or without a stored profile, and then check the Device/Cloud choice. The analytics tests
 * hook GameStatistics.OnEvent and unhook it in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicBase;
using DraviBex.SharedLogicClient;
using GooglePlayGames;
using MessagePack;
using S;
using Servers;
using Submarines;
using TMPro;
using UnityDI;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class SignInTests
    {
        /// <summary>
        /// Looked up in the scene on each read, so after a restart it finds the object of the new
        /// start.
        /// </summary>
        private static GooglePlayLoginIntegration SignIn => Object.FindObjectOfType<GooglePlayLoginIntegration>();

        /// <summary>
        /// Read from the current container, so it reflects a switched or restarted player.
        /// </summary>
        private static Guid PlayerId => ContainerHolder.Container.Resolve<ISharedLogic>().PlayerId;

        private static string Text(string field) => GameRun.Field<TextMeshProUGUI>(GameRun.Top, field).text;

        /// <summary>
        /// What the game prints while the action runs.
        /// </summary>
        [Fact]
        public void TheDeviceAccountSignsInBindsItsIdAndLendsItsName()
        {
            using (var run = new GameRun())
            {
                // The account is planted through the start callback, so it exists when sign-in
                // runs during startup.
                var log = GameRun.Logged(() => run.StartToMainMenu(() => PlayGamesPlatform.SetDeviceAccount("g-100", "Captain")));

                Assert.Equal("GooglePlayServices", SignIn.gameObject.name);
                Assert.True(SignIn.LoggedIn);
                Assert.Contains("Facebook set id done", log);
                // A successful sign-in binds the account id to this player on the server.
                Assert.Equal(PlayerId, GameServer.SocialIdOwner("g-100"));
                var identity = ContainerHolder.Container.Resolve<PlayerIdentity>();
                Assert.Equal("Captain", identity.SocialNetworkName);
                Assert.IsType<UiBoatMenuController>(GameRun.Top);

                // The name can be taken once: after copying "Captain" into PlayerName,
                // CanResetName reports false.
                Assert.True(SignIn.CanResetName());
                Assert.True(SignIn.ResetNameFromSocial());
                Assert.Equal("Captain", identity.PlayerName);
                Assert.False(SignIn.CanResetName());

                // Logout stores 0 in the pref; reading with default 1 makes a missing key fail the
                // check.
                SignIn.Logout();
                Assert.Equal(0, PlayerPrefs.GetInt("GoogleLoginEnabled", 1));
                Assert.False(SignIn.LoggedIn);

                // Because of the stored 0, the restart does not sign in, yet the social name is
                // kept.
                run.Start();
                Assert.False(SignIn.LoggedIn);
                Assert.Equal("Captain", ContainerHolder.Container.Resolve<PlayerIdentity>().SocialNetworkName);

                var stateChanges = 0;
                SignIn.OnStateChanged += () => stateChanges++;
                // An explicit Login fires OnStateChanged once within five frames, stores 1 in the
                // pref and binds the same player again.
                SignIn.Login(true);
                GameRun.Steps(5);
                Assert.Equal(1, stateChanges);
                Assert.Equal(1, PlayerPrefs.GetInt("GoogleLoginEnabled", 0));
                Assert.True(SignIn.LoggedIn);
                Assert.Equal(PlayerId, GameServer.SocialIdOwner("g-100"));
            }
        }

        [Fact]
        public void SignedOutTheNameCannotBeTaken()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // Starts true so the assertion proves CanResetName ran and returned false.
                var result = true;

                var log = GameRun.Logged(() => result = SignIn.CanResetName());

                Assert.False(result);
                Assert.Contains("Not logged in", log);
                Assert.False(SignIn.ResetNameFromSocial());
            }
        }

        [Fact]
        public void WithoutAnAccountTheFailureIsShownOnceAndSignInStaysOff()
        {
            using (var run = new GameRun())
            {
                run.Start();
                // No device account is set, so accepting the start prompt leads to a failed
                // sign-in shown in a message box.
                GameRun.Tap(GameRun.Top, "_acceptButton");

                Assert.IsType<MessageBoxView>(GameRun.Top);
                Assert.Equal("Google Play", Text("_captionTMP"));
                Assert.Equal("Sign-in failed: No Google account on this device", Text("_descriptionTMP"));
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));
                Assert.IsNotType<MessageBoxView>(GameRun.Top);
                // Dismissing the box also turns sign-in off in prefs.
                Assert.Equal(0, PlayerPrefs.GetInt("GoogleLoginEnabled", 1));

                // The next start goes straight to the boat menu with no failure box, and g-100 was
                // never bound.
                run.Start();
                Assert.IsType<UiBoatMenuController>(GameRun.Top);
                Assert.Null(GameServer.SocialIdOwner("g-100"));
            }
        }

        /// <summary>
        /// Another player Q holds g-100 with the experience given; this player has 300 when the
        /// device account signs in.
        /// </summary>
        private static Guid StartToConflict(GameRun run, int cloudExperience, int deviceExperience = 300, bool cloudProfile = true)
        {
            var q = Guid.NewGuid();
            // The other player owns g-100 on the server; with cloudProfile false it has the
            // binding but no stored profile.
            GameServer.BindSocialId("g-100", q);
            if (cloudProfile)
            {
                GameServer.SetUserProfile(q, new UserProfile
                {
                    PlayerId = q,
                    ModulesDict = new Dictionary<string, byte[]>
                    {
                        { nameof(ExperienceModule), MessagePackSerializer.Serialize(new ExperienceModuleState { Experience = cloudExperience }) }
                    }
                });
            }
            run.StartToMainMenu();
            // Experience is added only when positive, so passing 0 leaves the device with no
            // progress.
            if (deviceExperience > 0)
            {
                SharedLogicCommand.ExperienceModule.AddExperience(deviceExperience);
            }
            // The account is planted after the main menu, so sign-in happens only through this
            // Login; ten frames give the server exchange time to finish.
            PlayGamesPlatform.SetDeviceAccount("g-100", "Captain");
            SignIn.Login(true);
            GameRun.Steps(10);
            return q;
        }

        [Fact]
        public void ACloudAccountAsksDeviceOrCloudAndTheDeviceTakesTheId()
        {
            using (var run = new GameRun())
            {
                var q = StartToConflict(run, 1200);

                // Until the player chooses, g-100 still belongs to the other player.
                Assert.Equal(q, GameServer.SocialIdOwner("g-100"));
                var box = Assert.IsType<MessageBoxView>(GameRun.Top);
                // The figures come from cloudExperience 1200 and the default device experience of
                // 300.
                Assert.Equal("Cloud: 1200 exp. Device: 300 exp.", Text("_descriptionTMP"));
                Assert.Equal("Device", Text("_buttonLabelATMP"));
                Assert.Equal("Cloud", Text("_buttonLabelBTMP"));

                // Choosing Device moves the binding to this player and the request queue keeps
                // this player's id.
                Assert.True(GameRun.Tap(box, "_buttonA"));

                Assert.Equal(PlayerId, GameServer.SocialIdOwner("g-100"));
                Assert.Equal(PlayerId, ContainerHolder.Container.Resolve<RequestQueue>().PlayerId);
                Assert.IsNotType<MessageBoxView>(GameRun.Top);

                var device = PlayerId;
                // After a restart the device id and its 300 experience remain.
                run.Start();
                Assert.Equal(device, PlayerId);
                Assert.Equal(300, GameRun.Module<ExperienceModule>().Exp);
            }
        }

        [Fact]
        public void TheCloudChoiceTakesTheOwnersIdAndAsksForARestart()
        {
            using (var run = new GameRun())
            {
                var q = StartToConflict(run, 1200);

                // Choosing Cloud switches the request queue to the owner's id and asks for a
                // restart.
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonB"));

                Assert.Equal(q, ContainerHolder.Container.Resolve<RequestQueue>().PlayerId);
                Assert.Equal(q, GameServer.SocialIdOwner("g-100"));
                Assert.IsType<MessageBoxView>(GameRun.Top);
                Assert.Equal("Progress moved", Text("_captionTMP"));
                Assert.Equal("Restart", Text("_descriptionTMP"));

                // After the restart the game runs as the owner and loads its 1200 experience from
                // the cloud profile.
                run.Start();
                Assert.Equal(q, PlayerId);
                Assert.Equal(q, ContainerHolder.Container.Resolve<RequestQueue>().PlayerId);
                Assert.Equal(1200, GameRun.Module<ExperienceModule>().Exp);
            }
        }

        [Fact]
        public void WithNoProgressOnEitherSideTheDeviceTakesTheIdUnasked()
        {
            using (var run = new GameRun())
            {
                // With 0 experience on both sides no box is shown and the binding moves to the
                // device.
                StartToConflict(run, 0, 0);

                Assert.IsNotType<MessageBoxView>(GameRun.Top);
                Assert.Equal(PlayerId, GameServer.SocialIdOwner("g-100"));
            }
        }

        [Fact]
        public void AnOwnerWithoutAProfileLosesTheIdToTheDevice()
        {
            using (var run = new GameRun())
            {
                // With no profile stored for the owner, the game logs this and binds local
                // progress without asking.
                var log = GameRun.Logged(() => StartToConflict(run, 0, cloudProfile: false));

                Assert.Contains("User progress not found. Binding local progress to g-100", log);
                Assert.IsNotType<MessageBoxView>(GameRun.Top);
                Assert.Equal(PlayerId, GameServer.SocialIdOwner("g-100"));
            }
        }

        [Fact]
        public void TheFirstLaunchIsReportedOnceAfterTheSignIn()
        {
            using (var run = new GameRun())
            {
                var events = new List<string>();
                Action<string, Dictionary<string, string>> record = (name, args) => events.Add(name);
                GameStatistics.OnEvent += record;
                try
                {
                    run.StartToMainMenu(() => PlayGamesPlatform.SetDeviceAccount("g-100", "Captain"));

                    // Signing in sets the analytics user id to the account id and initialises
                    // FlurryIntegration.
                    Assert.Equal("g-100", Analytics.Flurry.Instance.UserId);
                    Assert.True(ContainerHolder.Container.Resolve<FlurryIntegration>().Initialized);
                    // The first-launch event is sent exactly once, and the flag saved in prefs.
                    Assert.Equal(1, events.Count(e => e == "ON_FIRST_GAME_LAUNCH"));
                    Assert.True(PlayerPrefsUtility.GetBool("WasFirstLaunch"));

                    events.Clear();
                    // A restart initialises again but does not resend the first-launch event.
                    run.Start();
                    Assert.True(ContainerHolder.Container.Resolve<FlurryIntegration>().Initialized);
                    Assert.DoesNotContain("ON_FIRST_GAME_LAUNCH", events);
                }
                finally
                {
                    GameStatistics.OnEvent -= record;
                }
            }
        }

        [Fact]
        public void WithoutASignInTheFirstLaunchWaitsForTheNextLaunch()
        {
            using (var run = new GameRun())
            {
                var events = new List<string>();
                Action<string, Dictionary<string, string>> record = (name, args) => events.Add(name);
                GameStatistics.OnEvent += record;
                try
                {
                    run.StartToMainMenu();

                    // Without a sign-in, analytics stay uninitialised and the first launch is
                    // neither reported nor flagged.
                    Assert.False(ContainerHolder.Container.Resolve<FlurryIntegration>().Initialized);
                    Assert.DoesNotContain("ON_FIRST_GAME_LAUNCH", events);
                    Assert.False(PlayerPrefsUtility.GetBool("WasFirstLaunch"));

                    // Planting the account at restart alone does not send the event; it comes only
                    // after the Login below.
                    run.Start(() => PlayGamesPlatform.SetDeviceAccount("g-100", "Captain"));
                    Assert.DoesNotContain("ON_FIRST_GAME_LAUNCH", events);
                    SignIn.Login(true);
                    GameRun.Steps(5);

                    Assert.Equal("g-100", Analytics.Flurry.Instance.UserId);
                    Assert.Equal(1, events.Count(e => e == "ON_FIRST_GAME_LAUNCH"));
                    Assert.True(PlayerPrefsUtility.GetBool("WasFirstLaunch"));
                }
                finally
                {
                    GameStatistics.OnEvent -= record;
                }
            }
        }
    }
}
