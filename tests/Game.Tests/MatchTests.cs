/*
 * Plays matches of the CtpGameMode against a fake battle server: the wait for the level to load,
 * the begin and start messages, bot spawning, the server-driven clock and scores, the end of the
 * match with its victory or defeat and return to the hangar, the results module, statistics
 * events, and the respawn observer. Play reaches the map and presses play, Begun steps the three
 * frames until the match has started, and Finish steps on until time slows and the hangar loads.
 * Static events on PlayerController, GameStatistics and MiniAchievementsController are subscribed
 * around a GameRun and always removed in finally, since they outlive the run. One test only
 * round-trips the match messages through MessagePack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using MessagePack;
using PlanetCommanderPlugin.DataTypes;
using S;
using Servers;
using Submarines;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class MatchTests
    {
        /// <summary>
        /// From the start to the main menu, the map screen, and a press of its play button; no
        /// frame has run since.
        /// </summary>
        internal static void Play(GameRun run, Action beforePlay = null)
        {
            run.ToHangar();
            Assert.True(GameRun.Tap(Object.FindObjectOfType<UiMainScreenController>(), "_battleButton"));
            var map = Assert.IsType<MapScreen>(GameRun.Top);
            // beforePlay runs while the map is open and before play is pressed, so a test can set
            // the server team, bot tier, offline mode or tutorial state that the match reads as it
            // starts.
            beforePlay?.Invoke();
            var play = GameRun.At(map, "_playButton");
            // Fails here if the play button is hidden or disabled, instead of letting a later step
            // fail for no clear reason.
            Assert.True(play.activeInHierarchy && play.GetComponent<Button>().interactable);
            play.GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>
        /// Plays until the server's BeginMatch and StartMatch have come (the third frame).
        /// </summary>
        private static CtpGameMode Begun(GameRun run, Action beforePlay = null)
        {
            Play(run, beforePlay);
            GameRun.Steps(3);
            return Object.FindObjectOfType<CtpGameMode>();
        }

        private static string Text(object root, string path)
        {
            var at = GameRun.At(root, path);
            // Prefers a TextMeshProUGUI on the object and falls back to a legacy UI Text.
            return at.GetComponent<TextMeshProUGUI>()?.text ?? at.GetComponent<Text>().text;
        }

        /// <summary>
        /// Steps one frame at a time until done returns true or the frame budget (3000 by default)
        /// runs out. The final check makes a timeout fail the test rather than pass silently.
        /// </summary>
        internal static void StepUntil(Func<bool> done, int frames = 3000)
        {
            for (var i = 0; i < frames && !done(); i++)
            {
                GameRun.Steps(1);
            }
            Assert.True(done());
        }

        [Fact]
        public void TheMatchWaitsForTheServerThenBegins()
        {
            using (var run = new GameRun())
            {
                Play(run);
                // One frame after play, the battle scene is loaded and named in the room
                // properties. A "Waiting for players" box is up, the HUD canvas is off and the
                // mode is not yet initialized. The server has received only LevelLoaded, carrying
                // a match time of 60 and points per kill of [1].
                GameRun.Steps(1);
                Assert.Equal(GameRun.BattleLevel, SceneManager.GetActiveScene().name);
                Assert.Equal(GameRun.BattleLevel, PhotonNetwork.room.CustomProperties["level"]);
                var mode = Object.FindObjectOfType<CtpGameMode>();
                Assert.Same(mode, GameRun.Module<GameModeBase>());
                var box = Assert.IsType<MessageBoxView>(GameRun.Gui.TopDialog);
                Assert.Equal("Waiting for players", Text(box, "_captionTMP"));
                var hud = UIPanelsBehaviour.Instance.GetComponent<Canvas>();
                Assert.False(hud.enabled);
                Assert.False(mode.IsInitialized);
                Assert.Equal(new[] { "LevelLoaded" }, BattleServer.Received);
                Assert.Equal(60, BattleServer.MatchTime);
                Assert.Equal(new[] { 1 }, BattleServer.PointsPerKill);

                // The next frame logs the load status of 1 of 1 players while the box stays up.
                Assert.Contains("Loaded players: 1 / 1", GameRun.Logged(() => GameRun.Steps(1)));
                Assert.Same(box, GameRun.Gui.TopDialog);

                GameRun.Steps(1);
                // Unity overloads == so a destroyed object equals null while the C# reference
                // itself is not null. That is why box == null is checked instead of Assert.Null.
                Assert.True(box == null);
                Assert.True(hud.enabled);
                Assert.True(mode.IsInitialized);
                Assert.True(mode.MatchIsStarted);
                var local = PlayerController.GlobalPlayer;
                // The local player joins team 0, and its spawn point comes from the Photon
                // player's "spid" custom property.
                Assert.Equal(0, PhotonNetwork.player.CustomProperties["team"]);
                Assert.Equal(0, local.GetTeam());
                Assert.Equal(0, GameModeBase.PlayerTeamId);
                Assert.Equal(PhotonNetwork.player.CustomProperties["spid"], GameRun.Field<object>(local, "_spawnPointId"));
                Assert.Equal(PhotonNetwork.player.ID, local.photonView.ownerId);
                Assert.False(local.IsBot());

                // A report after the start sends nothing.
                mode.CallRegisterPlayerLoaded();
                GameRun.Steps(2);
                // The only new message is RequestBots from the normal bot request. No second
                // LevelLoaded appears.
                Assert.Equal(new[] { "LevelLoaded", "RequestBots" }, BattleServer.Received);
            }
        }

        [Fact]
        public void OfflineTheTutorialMatchBeginsOnTheClient()
        {
            using (var run = new GameRun())
            {
                // In offline mode the mode initializes on the first frame with no dialog, the HUD
                // on, and spawn point 999. Nothing is sent to the server over the next 60 frames,
                // and the match is never marked started.
                Play(run, () => PhotonNetwork.offlineMode = true);
                GameRun.Steps(1);
                var mode = Object.FindObjectOfType<CtpGameMode>();
                Assert.True(mode.IsInitialized);
                Assert.Null(GameRun.Gui.TopDialog);
                Assert.True(UIPanelsBehaviour.Instance.GetComponent<Canvas>().enabled);
                Assert.Equal(999, GameRun.Field<object>(PlayerController.GlobalPlayer, "_spawnPointId"));
                Assert.Equal(0, GameModeBase.PlayerTeamId);
                GameRun.Steps(60);
                Assert.Empty(BattleServer.Received);
                Assert.False(mode.MatchIsStarted);
            }
        }

        [Fact]
        public void EightBotsOfTheTierAskedForJoinOnShips()
        {
            // The spawn handler is added outside any GameRun because the event is static. The
            // finally block removes it so later tests do not collect into this list.
            var spawned = new List<PlayerController>();
            Action<PlayerController> onSpawn = spawned.Add;
            PlayerController.GlobalOnPlayerSpawn += onSpawn;
            try
            {
                using (var run = new GameRun())
                {
                    Begun(run);
                    Assert.Equal(new[] { "LevelLoaded", "RequestBots" }, BattleServer.Received);
                    // The server makes 8 bots, so 9 ships spawn with the local one first. All bots
                    // use tier 1 submarines and take the team the server gave them, which splits
                    // the field 5 against 4 with the local player on team 0.
                    Assert.Equal(8, BattleServer.Bots.Count);
                    Assert.Equal(9, spawned.Count);
                    Assert.Equal(9, PlayerController.PlayerList.Count);
                    var bots = PlayerController.PlayerList.Where(p => p.IsBot()).ToList();
                    Assert.Equal(8, bots.Count);
                    Assert.All(bots, b => Assert.Equal(1, GameRun.Module<DraviBex.SharedLogic.Definitions>().SubmarineDefDict[b.Ship.ShipID].Tier));
                    Assert.All(bots, b => Assert.Equal(BattleServer.Bots.Single(m => m.ID == b.photonView.ownerId).CustomProperties["team"], b.GetTeam()));
                    Assert.Equal(5, PlayerController.PlayerList.Count(p => p.GetTeam() == 0));
                    Assert.Equal(4, PlayerController.PlayerList.Count(p => p.GetTeam() == 1));
                    Assert.Same(PlayerController.GlobalPlayer, spawned[0]);
                }

                // A tier without submarines: the list is empty and no bot comes.
                spawned.Clear();
                using (var run = new GameRun())
                {
                    // Tier 7 has no submarines, so the bot list is empty and only the local ship
                    // spawns, yet the match still starts.
                    Begun(run, () => BattleServer.BotTier = 7);
                    Assert.Equal(new[] { "LevelLoaded", "RequestBots" }, BattleServer.Received);
                    Assert.Empty(BattleServer.Bots);
                    Assert.Single(spawned);
                    Assert.Single(PlayerController.PlayerList);
                    Assert.True(Object.FindObjectOfType<CtpGameMode>().MatchIsStarted);
                }
            }
            finally
            {
                PlayerController.GlobalOnPlayerSpawn -= onSpawn;
            }
        }

        [Theory]
        [InlineData(0, "3", "1")]
        [InlineData(1, "1", "3")]
        public void TheClockAndScoresFollowTheServer(int team, string ownSlot, string otherSlot)
        {
            using (var run = new GameRun())
            {
                // The server keeps scores by server team: team 0 has 3 and team 1 has 1. The HUD's
                // team 0 slot shows the local side, so for local team 1 the slots swap to "1" and
                // "3". GetTeamScore keeps the server order either way.
                var mode = Begun(run, () => BattleServer.LocalTeam = team);
                Assert.Equal(team, GameModeBase.PlayerTeamId);
                BattleServer.SetScore(3, 1);
                StepUntil(() => mode.MatchTimeLeft == 45);
                var score = GameRun.Field<ScoreUIBehaviour>(mode, "_scoreUIBehaviour");
                Assert.Equal("0:45", Text(score, "_roundTimeText"));
                Assert.Equal(ownSlot, Text(score, "_team0ScoreText"));
                Assert.Equal(otherSlot, Text(score, "_team1ScoreText"));
                Assert.Equal(3, mode.GetTeamScore(0));
                Assert.Equal(1, mode.GetTeamScore(1));

                // With the match start moved 90.6 seconds into the past, RoundTime reads 91.
                GameRun.Set(mode, "_matchStartTimestamp", DateTime.UtcNow.AddSeconds(-90.6));
                Assert.Equal(91, mode.RoundTime);

                // An empty message changes nothing.
                BattleServer.Send(MessagePackSerializer.Serialize(new PhotonServerMessage()));
                Assert.Equal(45, mode.MatchTimeLeft);
                Assert.Equal("0:45", Text(score, "_roundTimeText"));
                Assert.Equal(ownSlot, Text(score, "_team0ScoreText"));
                Assert.True(mode.MatchIsStarted);
                Assert.Equal(3, CtpGameMode.Team0Score);
            }
        }

        /// <summary>
        /// Runs the match to its end, watching the frame where time has slowed; then the hangar.
        /// </summary>
        private static (float alpha, IList<RewardTracker.RewardSource> rewards) Finish(CtpGameMode mode)
        {
            // The reward list and the HUD canvas group are taken while the battle scene is still
            // loaded.
            var rewards = RewardTracker.instance.BattleRewards;
            var hud = UIPanelsBehaviour.Instance.GetComponent<CanvasGroup>();
            // The HUD alpha is read on the first frame where the time scale is at or below 0.25,
            // so the caller can check that the HUD is already hidden.
            StepUntil(() => Time.timeScale <= 0.25f);
            var alpha = hud.alpha;
            Assert.Equal(GameRun.BattleLevel, SceneManager.GetActiveScene().name);
            // Two frames later the hangar is loaded, the time scale is back to 1, the room has
            // been left, the mode object is destroyed and the game mode module is empty.
            GameRun.Steps(2);
            Assert.Equal("hangar", SceneManager.GetActiveScene().name);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(PhotonNetwork.inRoom);
            Assert.True(mode == null);
            Assert.Null(GameRun.Module<GameModeBase>());
            return (alpha, rewards);
        }

        [Fact]
        public void ADrawEndsInDefeatAndTheResultIsRegistered()
        {
            using (var run = new GameRun())
            {
                var mode = Begun(run);
                // The 500 damage dealt is what puts MVP among the rewards. At a score of 0 to 0
                // the draw counts as a loss, so "battle_lose" plays and only the defeat screen
                // exists, inactive once back in the hangar.
                PlayerController.GlobalPlayer.AddHashtableScore(CustomProperties.TOTAL_DAMAGE_DEALT, 500);
                var events = new List<string>();
                Action<string, Dictionary<string, string>> onEvent = (name, args) => events.Add(name);
                GameStatistics.OnEvent += onEvent;
                try
                {
                    StepUntil(() => BattleServer.Finished);
                    Assert.Equal(0, mode.MatchTimeLeft);
                    var (alpha, rewards) = Finish(mode);
                    Assert.Equal(0f, alpha);
                    Assert.Equal(new[] { "battle_lose" }, MasterAudio.Played);
                    Assert.False(GameRun.Gui.Get<DefeatScreen>().gameObject.activeSelf);
                    Assert.Null(GameRun.Gui.Get<VictoryScreen>());
                    Assert.Equal(new[] { RewardTracker.RewardSource.MVP, RewardTracker.RewardSource.MatchComplete }, rewards);
                    // A new profile has not done the battle tutorial: no battle statistics.
                    Assert.DoesNotContain("ON_BATTLE_START", events);
                    Assert.DoesNotContain("ON_BATTLE_END", events);
                }
                finally
                {
                    GameStatistics.OnEvent -= onEvent;
                }

                var result = GameRun.Module<BattleResultsModule>().Result;
                Assert.False(result.Win);
                Assert.Equal((int)RoundType.PVP, result.GameMode);
                Assert.Equal(GameRun.BattleLevel, result.MapNameString);
                // The end timestamp equals the 60-second match time in ticks, and experience is 20
                // whether the match is lost or won.
                Assert.Equal(TimeSpan.FromSeconds(60).Ticks, result.EndTimestamp);
                Assert.Equal(20, result.Experience);
                Assert.Equal(9, result.PlayerStats.Count);
                var local = result.PlayerStats.Single(s => s.isLocalPlayer);
                Assert.Equal(0, local.team);
                Assert.Equal("west_t01", local.submarineId);
                // The 9 stats entries cover the local player and the 8 bots, each bot named "Bot
                // ..." with rank 1.
                Assert.Equal(8, result.PlayerStats.Count(s => s.name.StartsWith("Bot ") && s.rank == 1));
            }
        }

        [Fact]
        public void AWinShowsVictoryAndCountsEachLifeLeft()
        {
            using (var run = new GameRun())
            {
                var mode = Begun(run);
                // Marking the battle tutorial complete turns the battle statistics on for this
                // match.
                GameRun.Field<TutorialState>(GameRun.Module<TutorialModule>(), "State").Completed.Add(TutorialType.submarine_battle.ToString());
                var achievements = new List<MiniAchivements>();
                Action<MiniAchivements> onAchievement = achievements.Add;
                MiniAchievementsController.OnAchievement += onAchievement;
                var events = new List<string>();
                Action<string, Dictionary<string, string>> onEvent = (name, args) => events.Add(name);
                GameStatistics.OnEvent += onEvent;
                try
                {
                    BattleServer.SetScore(3, 1);
                    StepUntil(() => BattleServer.Finished);
                    // A second RPC starts nothing.
                    mode.ShowResults();
                    var (alpha, rewards) = Finish(mode);
                    Assert.Equal(0f, alpha);
                    Assert.Equal(new[] { "battle_win" }, MasterAudio.Played);
                    Assert.False(GameRun.Gui.Get<VictoryScreen>().gameObject.activeSelf);
                    // The local player wins 3 to 1 with all three lives kept, and one survive
                    // achievement is raised for each of them.
                    Assert.Equal(new[] { MiniAchivements.survive, MiniAchivements.survive, MiniAchivements.survive }, achievements);
                    Assert.Equal(new[] { RewardTracker.RewardSource.MatchComplete, RewardTracker.RewardSource.TDMWin }, rewards);
                    Assert.Contains("ON_BATTLE_END", events);
                }
                finally
                {
                    MiniAchievementsController.OnAchievement -= onAchievement;
                    GameStatistics.OnEvent -= onEvent;
                }
                var result = GameRun.Module<BattleResultsModule>().Result;
                Assert.True(result.Win);
                Assert.Equal(20, result.Experience);
            }
        }

        [Fact]
        public void TheBattleEndIsReportedAfterTheLocalShipIsGone()
        {
            using (var run = new GameRun())
            {
                var mode = Begun(run);
                GameRun.Field<TutorialState>(GameRun.Module<TutorialModule>(), "State").Completed.Add(TutorialType.submarine_battle.ToString());
                var events = new List<Dictionary<string, string>>();
                Action<string, Dictionary<string, string>> onEvent = (name, args) => { if (name == "ON_BATTLE_END") events.Add(args); };
                GameStatistics.OnEvent += onEvent;
                try
                {
                    // The local ship is destroyed before the match ends. ON_BATTLE_END is still
                    // sent exactly once, with KILLS_TOTAL "0".
                    Object.Destroy(PlayerController.GlobalPlayer.gameObject);
                    StepUntil(() => BattleServer.Finished);
                    Finish(mode);
                    Assert.Equal("0", Assert.Single(events)["KILLS_TOTAL"]);
                }
                finally
                {
                    GameStatistics.OnEvent -= onEvent;
                }
            }
        }

        [Fact]
        public void TheBattleStatisticsStartOnlyAfterTheBattleTutorial()
        {
            // One list collects events across both runs. So the single ON_BATTLE_START can only
            // come from the second run, the one with the tutorial marked complete.
            var events = new List<string>();
            Action<string, Dictionary<string, string>> onEvent = (name, args) => events.Add(name);
            GameStatistics.OnEvent += onEvent;
            try
            {
                using (var run = new GameRun())
                {
                    Begun(run);
                    Assert.DoesNotContain("ON_BATTLE_START", events);
                }
                using (var run = new GameRun())
                {
                    Begun(run, () => GameRun.Field<TutorialState>(GameRun.Module<TutorialModule>(), "State").Completed.Add(TutorialType.submarine_battle.ToString()));
                    Assert.Single(events, "ON_BATTLE_START");
                }
            }
            finally
            {
                GameStatistics.OnEvent -= onEvent;
            }
        }

        [Theory]
        [InlineData(0, 0, 0, "DRAW")]
        [InlineData(0, 3, 1, "WIN")]
        [InlineData(0, 1, 3, "LOSE")]
        [InlineData(1, 3, 1, "LOSE")]
        [InlineData(1, 1, 3, "WIN")]
        public void FinishMatchScoresGoToTheLocalSide(int team, int team0, int team1, string result)
        {
            using (var run = new GameRun())
            {
                var mode = Begun(run, () => BattleServer.LocalTeam = team);
                // The result is judged from the local team. For local team 1, a score of 3 to 1 is
                // LOSE and 1 to 3 is WIN, while the static team scores keep the server's order.
                BattleServer.Send(MessagePackSerializer.Serialize(new PhotonServerMessage { FinishMatch = new FinishMatch { Team0Score = team0, Team1Score = team1, BattleEndType = "TimeOut" } }));
                Assert.Equal(result, GameRun.Field<object>(mode, "_matchResult").ToString());
                Assert.Equal(team0, CtpGameMode.Team0Score);
                Assert.Equal(team1, CtpGameMode.Team1Score);
            }
        }

        [Fact]
        public void EachMatchMessageGoesThroughTheFormatterTable()
        {
            // Registers the formatters before anything is serialized, so this test does not depend
            // on a game having started first.
            MessagePackInitializer.Initialize();
            var client = new PhotonClientMessage
            {
                LevelLoaded = new LevelLoaded { MatchTime = 60, PointsPerKill = new List<int> { 1, 2 } },
                RequestBots = new RequestBots { BotDatas = new List<BotClientData> { new BotClientData { SubmarineId = "west_t01" } } }
            };
            var readClient = MessagePackSerializer.Deserialize<PhotonClientMessage>(MessagePackSerializer.Serialize(client));
            Assert.Equal(new[] { 1, 2 }, readClient.LevelLoaded.PointsPerKill);
            Assert.Equal("west_t01", readClient.RequestBots.BotDatas.Single().SubmarineId);

            var server = new[]
            {
                new PhotonServerMessage { LoadLevelStatus = new LoadLevelStatus { LoadedPlayers = 1, TotalPlayers = 2 } },
                new PhotonServerMessage { BeginMatch = new BeginMatch { PointsPerKill = new List<int> { 1 }, RoundDuration = 60 } },
                new PhotonServerMessage { ReportNeedBotMmTier = new ReportNeedBotMmTier { MmTier = 1 } },
                new PhotonServerMessage { StartMatch = new StartMatch() },
                new PhotonServerMessage { FinishMatch = new FinishMatch { Team0Score = 3, Team1Score = 1, BattleEndType = "TimeOut" } },
                new PhotonServerMessage { UpdateMatchTimer = new UpdateMatchTimer { Time = 45, Team0Score = 3, Team1Score = 1, SuddenDeath = true } }
            };
            var read = server.Select(m => MessagePackSerializer.Deserialize<PhotonServerMessage>(MessagePackSerializer.Serialize(m))).ToArray();
            Assert.Equal(2, read[0].LoadLevelStatus.TotalPlayers);
            Assert.Equal(60, read[1].BeginMatch.RoundDuration);
            Assert.Equal(new[] { 1 }, read[1].BeginMatch.PointsPerKill);
            Assert.Equal(1, read[2].ReportNeedBotMmTier.MmTier);
            Assert.NotNull(read[3].StartMatch);
            Assert.Equal("TimeOut", read[4].FinishMatch.BattleEndType);
            Assert.Equal(1, read[4].FinishMatch.Team1Score);
            Assert.True(read[5].UpdateMatchTimer.SuddenDeath);
            Assert.Equal(45, read[5].UpdateMatchTimer.Time);
            // After the round trip, each message other than the first has no LoadLevelStatus, so
            // unset members of the message stay null.
            Assert.All(read.Skip(1), m => Assert.Null(m.LoadLevelStatus));
        }

        private static UIObserver Observer()
        {
            // The observer starts inactive, so inactive objects are searched, and exactly one must
            // exist.
            return Object.FindObjectsOfType<UIObserver>(true).Single();
        }

        private static CanvasGroup Group(UIObserver observer, string name)
        {
            return GameRun.Field<CanvasGroup>(observer, name);
        }

        private static void SetHard(int amount)
        {
            // Adds the difference to the current balance, which leaves it at exactly amount. For
            // example, from 500 down to 100 adds -400.
            var money = GameRun.Module<MoneyModule>();
            money.Add(MoneyType.Hard, amount - money.GetAmount(MoneyType.Hard));
        }

        [Fact]
        public void ADownedShipCountsDownAndBuysARespawn()
        {
            using (var run = new GameRun())
            {
                Begun(run);
                SetHard(100);
                var local = PlayerController.GlobalPlayer;
                Assert.Equal(3, local.LivesCount);
                var observer = Observer();
                Assert.False(observer.gameObject.activeSelf);

                // With health at zero, the observer shows two frames later, lives drop from 3 to
                // 2, the first life icon is damaged, and the paid respawn offers a price of 50.
                local.Ship.Fireable.Health = 0;
                GameRun.Steps(2);
                Assert.True(observer.gameObject.activeSelf);
                Assert.Equal(2, local.LivesCount);
                Assert.Equal("2/3", Text(observer, "_livesCount"));
                var icons = GameRun.Field<UIShipLifeIcon[]>(observer, "_shipLifeIcons");
                Assert.Equal(new[] { true, false, false }, icons.Select(i => i.IsDamaged));
                Assert.Equal(1f, Group(observer, "_respawnButtonGroup").alpha);
                Assert.Equal(0f, Group(observer, "_respawnButtonGroupDesaturated").alpha);
                Assert.Equal(0f, Group(observer, "_endGroup").alpha);
                Assert.Equal("50", Text(observer, "_respawnPriceItem._priceText"));
                // The timer reads "10", then "9" after 30 frames, then "1" after 240 more.
                Assert.Equal("10", Text(observer, "_respawnTimerText"));
                GameRun.Steps(30);
                Assert.Equal("9", Text(observer, "_respawnTimerText"));
                GameRun.Steps(8 * 30);
                Assert.Equal("1", Text(observer, "_respawnTimerText"));

                // The respawn costs 50 of the 100 hard currency, hides the observer and restores
                // health to 1000.
                Assert.True(GameRun.Tap(observer, "_respawnButtonGroup"));
                Assert.Equal(50, GameRun.Module<MoneyModule>().GetAmount(MoneyType.Hard));
                Assert.False(observer.gameObject.activeSelf);
                Assert.Equal(1000, (int)local.Ship.Fireable.Health);
                Assert.False(local.IsDead());

                // Short of the price: the grey group, and the tap buys nothing.
                SetHard(20);
                local.Ship.Fireable.Health = 0;
                GameRun.Steps(2);
                Assert.Equal("1/3", Text(observer, "_livesCount"));
                Assert.Equal(new[] { true, true, false }, icons.Select(i => i.IsDamaged));
                Assert.Equal(0f, Group(observer, "_respawnButtonGroup").alpha);
                Assert.Equal(1f, Group(observer, "_respawnButtonGroupDesaturated").alpha);
                GameRun.Tap(observer, "_respawnButtonGroup");
                Assert.Equal(20, GameRun.Module<MoneyModule>().GetAmount(MoneyType.Hard));
                Assert.True(local.IsDead());
                Assert.True(observer.gameObject.activeSelf);
            }
        }

        [Fact]
        public void AtTheCountdownsEndTheShipComesBackOnlyWithLivesLeft()
        {
            using (var run = new GameRun())
            {
                Begun(run);
                var local = PlayerController.GlobalPlayer;
                local.Ship.Fireable.Health = 0;
                // After 2 + 270 frames the ship is still down. Thirty frames more and it is back
                // at full health with 2 lives, since the free return does not take another life.
                GameRun.Steps(2 + 9 * 30);
                Assert.Equal(2, local.LivesCount);
                Assert.True(local.IsDead());
                GameRun.Steps(30);
                Assert.False(local.IsDead());
                Assert.Equal(1000, (int)local.Ship.Fireable.Health);
                Assert.Equal(2, local.LivesCount);
                Assert.False(Observer().gameObject.activeSelf);

                // The last life lost: the ship stays down after the countdown.
                local.LivesCount = 1;
                local.Ship.Fireable.Health = 0;
                GameRun.Steps(2 + 11 * 30);
                Assert.Equal(0, local.LivesCount);
                Assert.True(local.IsDead());
            }
        }

        [Fact]
        public void TheLastLifeLostLeadsBackToTheHangar()
        {
            using (var run = new GameRun())
            {
                Begun(run);
                var local = PlayerController.GlobalPlayer;
                local.LivesCount = 1;
                local.Ship.Fireable.Health = 0;
                GameRun.Steps(2);
                var observer = Observer();
                Assert.Equal(0, local.LivesCount);
                // Without lives the end group takes over, and both the respawn button and the
                // lives count are hidden.
                Assert.Equal(1f, Group(observer, "_endGroup").alpha);
                Assert.Equal(0f, Group(observer, "_respawnButtonGroup").alpha);
                Assert.Equal(0f, Group(observer, "_livesCountGroup").alpha);

                var ended = false;
                // Records whether the local player still exists when OnEndCalled fires, which
                // shows the listener runs before teardown.
                observer.OnEndCalled.AddListener(() => ended = PlayerController.GlobalPlayer != null);
                // The end click disconnects the player and leaves the room in the same call. One
                // frame later the hangar is loaded and no local player remains.
                GameRun.At(observer, "_endGroup").GetComponent<Button>().onClick.Invoke();
                Assert.True(ended);
                Assert.True(local.DisconnectedPlayer);
                Assert.False(PhotonNetwork.inRoom);
                GameRun.Steps(1);
                Assert.Equal("hangar", SceneManager.GetActiveScene().name);
                Assert.Null(PlayerController.GlobalPlayer);
            }
        }
    }
}
