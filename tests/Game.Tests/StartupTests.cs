/*
 * Drives the game's startup through GameRun and checks what a player meets at launch: the
 * agreement popup, the storage permission prompts, an identity kept across launches, objects that
 * outlive a scene change, and how the task queue treats a missing singleton prefab. Each test
 * works inside a using block so the run is disposed at the end. Calling Start twice on one run
 * stands for a second launch over the same saved state.
 */
using System;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicBase;
using DraviBex.TaskQueueLib;
using Submarines;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class StartupTests
    {
        [Fact]
        public void FirstRunStopsAtTheAgreementAndASecondRunKeepsThePlayer()
        {
            using (var run = new GameRun())
            {
                var completed = false;
                // Initializer.OnInitComplete is static, so the flag is hooked before Start. Its
                // staying false below shows that initialisation waits on the agreement.
                Initializer.OnInitComplete += () => completed = true;
                var loadingScreen = run.Start();
                var popup = Assert.IsType<AgreementPopup>(GameRun.Top);
                Assert.False(completed);
                // The player id label is read before accepting, checked against shared logic, and
                // reused to prove that the second launch shows the same player.
                var playerId = GameRun.Field<TextMeshProUGUI>(loadingScreen, "_playerIDText").text;
                Assert.Equal(ContainerHolder.Container.Resolve<ISharedLogic>().PlayerId.ToString(), playerId);
                Assert.False(string.IsNullOrEmpty(GameRun.Field<TextMeshProUGUI>(loadingScreen, "_gameVersionText").text));

                GameRun.Field<Button>(popup, "_acceptButton").onClick.Invoke();
                // Five frames give the accept handler time to raise OnInitComplete and store
                // agreed_key as 1. The 0 passed to GetInt is the default for a missing key.
                GameRun.Steps(5);

                Assert.True(completed);
                Assert.Equal(1, PlayerPrefs.GetInt("agreed_key", 0));

                // With agreed_key already set, the second Start skips the popup and puts the boat
                // menu on top.
                var secondScreen = run.Start();
                Assert.IsType<UiBoatMenuController>(GameRun.Top);
                Assert.Equal(playerId, GameRun.Field<TextMeshProUGUI>(secondScreen, "_playerIDText").text);
            }
        }

        [Fact]
        public void TheSecretIsGeneratedOnceAndKeptWithTheProfile()
        {
            using (var run = new GameRun())
            {
                run.Start();
                // The secret is read after each launch. The two values being equal shows that the
                // second launch reuses the stored value and does not generate a new one.
                var secret = ContainerHolder.Container.Resolve<PlayerIdentity>().Secret;
                Assert.False(string.IsNullOrEmpty(secret));

                run.Start();

                Assert.Equal(secret, ContainerHolder.Container.Resolve<PlayerIdentity>().Secret);
            }
        }

        [Fact]
        public void ADeniedPermissionAsksAgainUntilGranted()
        {
            using (var run = new GameRun())
            {
                try
                {
                    // The callback given to Start denies storage writing before startup checks it,
                    // so the first thing shown is the Storage access box.
                    run.Start(() => Permission.SetGranted(Permission.ExternalStorageWrite, false));
                    var box = Assert.IsType<MessageBoxView>(GameRun.Top);
                    Assert.Equal("Storage access", GameRun.Field<TextMeshProUGUI>(box, "_captionTMP").text);

                    GameRun.Field<GameObject>(box, "_buttonA").GetComponent<Button>().onClick.Invoke();
                    GameRun.Steps(60);
                    var denied = Assert.IsType<MessageBoxView>(GameRun.Top);
                    Assert.Equal("Storage access denied", GameRun.Field<TextMeshProUGUI>(denied, "_captionTMP").text);

                    Permission.SetGranted(Permission.ExternalStorageWrite, true);
                    // Permission is granted before button B is pressed, so the retry passes and
                    // startup moves on to the agreement.
                    GameRun.Field<GameObject>(denied, "_buttonB").GetComponent<Button>().onClick.Invoke();
                    GameRun.Steps(60);

                    var agreement = Assert.IsType<AgreementPopup>(GameRun.Top);
                    Assert.True(GameRun.Tap(agreement, "_acceptButton"));

                    Assert.True(Initializer.InitCompleted);
                    var panel = UnityEngine.Object.FindObjectOfType<UiPlayerPanel>();
                    // These are the starting balances the panel prints, 1000 soft coins and 500
                    // gold, which the workshop tests also rely on.
                    Assert.Equal("1000", GameRun.Field<TextMeshProUGUI>(panel, "_ingameMoneyText").text);
                    Assert.Equal("500", GameRun.Field<TextMeshProUGUI>(panel, "_realMoneyText").text);
                }
                finally
                {
                    // Restores the permission even when an assertion throws, so a failure here
                    // cannot leave storage denied for later tests.
                    Permission.SetGranted(Permission.ExternalStorageWrite, true);
                }
            }
        }

        [Fact]
        public void ImmortalObjectsSurviveASceneLoad()
        {
            using (var run = new GameRun())
            {
                run.Start();

                UnityEngine.SceneManagement.SceneManager.LoadScene("level1");
                // Two frames let level1 finish loading, so any of these objects still found has
                // been kept through the load.
                GameRun.Steps(2);

                Assert.NotNull(UnityEngine.Object.FindObjectOfType<RequestQueueEventProcessorSubmarines>());
                Assert.NotNull(UnityEngine.Object.FindObjectOfType<MenuLoadedTracker>());
                Assert.NotNull(UnityEngine.Object.FindObjectOfType<DebugShowQuests>());
            }
        }

        [Fact]
        public void AMissingSingletonPrefabFailsTheQueue()
        {
            using (new GameRun())
            {
                var queue = new TaskQueue();
                Exception failure = null;
                var laterTaskRan = false;
                queue.OnQueueFailed += (task, exception) => failure = exception;
                // StartupTests has no singleton prefab, so this task fails. The action queued
                // after it must not run once the queue has failed.
                queue.AddTask(new TaskCreateImmortal(typeof(StartupTests), true));
                queue.AddTask(new ActionTask(() => laterTaskRan = true));

                queue.RunQueue();

                Assert.Equal("Cannot find singleton: StartupTests", failure.Message);
                Assert.False(laterTaskRan);
            }
        }
    }
}
