/*
 * Drives the battle-result pop-up and the in-battle team roster through a running game. The tests
 * check what the screens show, and the money, experience and league score that taking a reward
 * changes. Most tests build a result with Draw or Registered and register it. BackToHangar then
 * reloads the hangar so the pop-up appears, and the test reads texts, canvas alphas and row orders
 * by field path and taps buttons. The helpers reach private fields by name through GameRun and
 * reflection, so renaming a field breaks them. Every test works inside a using block of GameRun.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using S;
using Servers;
using ServerShared.PlayerProfile;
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
    public class BattleResultTests
    {
        /// <summary>
        /// Builds one player's score line. The id is the name's hash, so one name keeps one id
        /// within the run. Rank defaults to 3, which the rows test reads back as the level text.
        /// </summary>
        private static PlayerScores Scores(string name, int team, int kills, int assists, int captures, int rank = 3)
        {
            return new PlayerScores { id = name.GetHashCode(), name = name, rank = rank, team = team, kills = kills, assists = assists, cpCapturedCount = captures };
        }

        /// <summary>
        /// A draw of a minute on team 0: the local player and two allies against two enemies.
        /// </summary>
        private static BattleResult Draw()
        {
            var local = Scores("Me", 0, 1, 0, 0);
            // Only this entry is flagged local. The leaver test relies on it to tell the local
            // row, white and bold, from an ordinary leaver.
            local.isLocalPlayer = true;
            // Win false makes both titles read Defeat, and 60 seconds in ticks shows as Time
            // 00:01:00. The list is not in score order and the teams are interleaved, so the
            // assertions see the screen's own sorting and splitting.
            return new BattleResult
            {
                Win = false,
                GameMode = (int)RoundType.PVP,
                EndTimestamp = TimeSpan.FromSeconds(60).Ticks,
                Experience = 30,
                PlayerStats = new List<PlayerScores>
                {
                    Scores("Three", 0, 3, 0, 0),
                    local,
                    Scores("Mixed", 0, 2, 1, 1),
                    Scores("Enemy", 1, 0, 2, 0),
                    Scores("Ace", 1, 4, 0, 0)
                }
            };
        }

        /// <summary>
        /// Loads the hangar again as a match's end does; the scene gets its pop-up queue back, as
        /// the host makes it.
        /// </summary>
        private static UiBattleResultMenu BackToHangar()
        {
            // Removing before adding keeps exactly one handler on the static sceneLoaded event,
            // however many times this runs. Two handlers would instantiate two notification GUIs
            // on one load.
            SceneManager.sceneLoaded -= CreateHangar;
            SceneManager.sceneLoaded += CreateHangar;
            SceneManager.LoadScene("hangar");
            // Gives the scene load and the pop-up queue frames to run before the shown screen is
            // read.
            GameRun.Steps(10);
            // The cast yields null both when nothing is shown and when a different pop-up is up.
            // The tests use that null to check a result is not shown a second time.
            return ShowingPopUp() as UiBattleResultMenu;
        }

        private static void CreateHangar(Scene scene, LoadSceneMode mode)
        {
            Object.Instantiate(Resources.Load("SubmarineNotificationGui"));
        }

        private static MonoBehaviour ShowingPopUp()
        {
            // Reads NotificationGui's private _activeScreen by name. If that field is renamed,
            // every pop-up check fails here.
            var popUp = GameRun.Field<GameObject>(Object.FindObjectOfType<NotificationGui>(), "_activeScreen");
            // The first MonoBehaviour on the active screen object stands for the screen. Null
            // means no pop-up is open.
            return popUp == null ? null : popUp.GetComponents<MonoBehaviour>().First();
        }

        private static string Text(object root, string path)
        {
            return GameRun.At(root, path).GetComponent<TextMeshProUGUI>().text;
        }

        private static List<UiPlayerBaseStatItem> Rows(object root, string path)
        {
            var container = GameRun.At(root, path).transform;
            // Keeps sibling order and skips children without a row component, so the lists
            // compared in the tests are in displayed order.
            return Enumerable.Range(0, container.childCount).Select(i => container.GetChild(i).GetComponent<UiPlayerBaseStatItem>()).Where(r => r != null).ToList();
        }

        private static string Name(UiPlayerBaseStatItem row)
        {
            return Text(row, "_playerInfo._namePlayer");
        }

        private static float Alpha(object root, string path)
        {
            return GameRun.At(root, path).GetComponent<CanvasGroup>().alpha;
        }

        private static MonoBehaviour TeamPanel(bool myTeam)
        {
            var prefab = Resources.Load(myTeam ? "AllyTeam/UITeamPanel" : "EnemyTeam/UITeamPanel");
            // The panel type is matched by its name string rather than by a compile-time type.
            // First throws if the prefab lacks that component.
            return ((GameObject)Object.Instantiate(prefab)).GetComponents<MonoBehaviour>().First(c => c.GetType().Name == "UITeamPanel");
        }

        private static List<UITeammateIcon> Icons(MonoBehaviour panel)
        {
            return Enumerable.Range(0, panel.transform.childCount).Select(i => panel.transform.GetChild(i).GetComponent<UITeammateIcon>()).Where(i => i != null).ToList();
        }

        private static Color PanelColor(MonoBehaviour panel, string name)
        {
            // GetField returns null for an unknown name and the GetValue call then throws. A
            // renamed colour field therefore fails loudly instead of comparing against a wrong
            // colour.
            return (Color)panel.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(panel);
        }

        /// <summary>
        /// A ship comes into the battle as the spawn system brings one: its submarine, its team's
        /// view owner, its health.
        /// </summary>
        private static PlayerController Ship(int id, string submarineId, int team, bool local = false)
        {
            var ship = new GameObject("Ship " + id);
            // The view's owner id is set to the id passed in, so each ship carries its own owner.
            ship.AddComponent<PhotonView>().ownerId = id;
            var shipBase = ship.AddComponent<ShipBase>();
            shipBase.ShipID = submarineId;
            ship.AddComponent<Fireable>().Health = 100;
            var player = ship.AddComponent<PlayerController>();
            player.Ship = shipBase;
            player.LivesCount = 3;
            // The ship and its controller point at each other, and health and lives are set,
            // before Spawn runs as the last step.
            shipBase.playerController = player;
            if (local)
            {
                // Set only for the local ship, and before Spawn is called, so it is already in
                // place when Spawn runs.
                PlayerController.GlobalPlayer = player;
            }
            player.Spawn(ship.name, team, !local);
            return player;
        }

        private static Sprite Art(string name)
        {
            // Only the name is set, because the roster test identifies icons by sprite name.
            return new Sprite { name = name };
        }

        /// <summary>
        /// A lost match from the map screen to the result screen that the hangar shows; the hangar
        /// gets its pop-up queue and top panel back, as the host makes them.
        /// </summary>
        private static UiBattleResultMenu PlayToResult(GameRun run, Action beforePlay = null)
        {
            MatchTests.Play(run, beforePlay);
            // Subscribed after the match is played and before stepping, so the hangar load at the
            // match's end gets the notification GUI and the player panel.
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == "hangar")
                {
                    Object.Instantiate(Resources.Load("SubmarineNotificationGui"));
                    Object.Instantiate(Resources.Load("UiPlayerPanel"));
                }
            };
            MatchTests.StepUntil(() => Object.FindObjectOfType<UiBattleResultMenu>() != null);
            // A frame more, in which the screen starts, as before a finger's tap.
            GameRun.Steps(1);
            return Object.FindObjectOfType<UiBattleResultMenu>();
        }

        private static string[] Reward(UiBattleResultMenu menu, string item)
        {
            // Returns four texts in the order title, money, points, experience, matching the
            // arrays the reward assertions compare.
            return new[] { "_title", "_money", "_points", "_experience" }.Select(t => Text(menu, "_rewardsPanel." + item + "." + t)).ToArray();
        }

        private static long LeagueScore()
        {
            // Reads Score from the LeaguesModule's State field. The league points paid by a reward
            // show up here.
            return GameRun.Field<LeaguesState>(GameRun.Module<LeaguesModule>(), "State").Score;
        }

        private static BattleResult Registered(string matchId)
        {
            // The match id set here is what ClaimReward, GiveRewards and MatchEnd are later called
            // with.
            var result = Draw();
            result.MatchId = matchId;
            SharedLogicCommand.BattleResultsModule.RegisterResult(result);
            // The result is returned so a test can register the very same result again after a
            // restart.
            return result;
        }

        [Fact]
        public void ADrawShowsDefeatAndTheMatchTimeOnTheHangarLoad()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                SharedLogicCommand.BattleResultsModule.RegisterResult(Draw());

                // The pop-up comes from the hangar load alone; no button is tapped to open it.
                var menu = BackToHangar();

                Assert.NotNull(menu);
                Assert.Equal("Defeat", Text(menu, "_titlePanelText"));
                Assert.Equal("Defeat", Text(menu, "_titlePanelTextBig"));
                Assert.Equal("Time 00:01:00", Text(menu, "_resultsPanel._timeText"));
                // The rewards view opens first at alpha 1; the results view waits at alpha 0.
                Assert.Equal(1f, Alpha(menu, "_rewardsCanvas"));
                Assert.Equal(0f, Alpha(menu, "_resultsCanvas"));
                Assert.Equal("Your team", Text(menu, "_resultsPanel._yourTeamStats._teamTitleText"));
                Assert.Equal("Enemy team", Text(menu, "_resultsPanel._enemyTeamStats._teamTitleText"));

                // The same result is not shown again on the next load.
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._closeButton"));
                // Closing the first pop-up marks the result as shown, so the next load returns
                // null.
                Assert.Null(BackToHangar());
            }
        }

        [Fact]
        public void TeamsAreRankedByScoreAndTheTableOpensAndCloses()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                // The local player's row shows the player's own profile, as the server has it.
                SharedLogicCommand.PlayerIdentity.SetPlayerName("Me");
                SharedLogicCommand.BattleResultsModule.RegisterResult(Draw());
                var menu = BackToHangar();

                // 2 kills, 1 assist and 1 capture make 3.0, level with 3 kills: fewer kills first.
                Assert.Equal(new[] { "Mixed", "Three", "Me" }, Rows(menu, "_resultsPanel._yourTeamStats._teamGroupCont").Select(Name));
                // Ace's 4 kills put him before Enemy, who has none.
                Assert.Equal(new[] { "Ace", "Enemy" }, Rows(menu, "_resultsPanel._enemyTeamStats._teamGroupCont").Select(Name));
                // The first ally row is Mixed, so its kills read 2.
                Assert.Equal("2", Text(Rows(menu, "_resultsPanel._yourTeamStats._teamGroupCont")[0], "_killsText"));
                Assert.Equal(1f, Alpha(menu, "_resultsPanel._shortResultsCanvas"));
                // The short view is already up, so a tap on its own button is expected to fail.
                Assert.False(GameRun.Tap(menu, "_resultsPanel._shortStatsBtn"));

                Assert.True(GameRun.Tap(menu, "_resultsPanel._fullStatBtn"));
                // The full table puts both teams in one order: Ace with 4 kills, then the tied
                // Mixed and Three with fewer kills first, then Enemy, then Me.
                Assert.Equal(new[] { "Ace", "Mixed", "Three", "Enemy", "Me" }, Rows(menu, "_resultsPanel._fullStatsPanel._teamGroupCont").Select(Name));
                Assert.Equal(1f, Alpha(menu, "_resultsPanel._fullResultsCanvas"));
                Assert.Equal(0f, Alpha(menu, "_resultsPanel._shortResultsCanvas"));
                // In PVP the extra column of the full table is titled Time.
                Assert.Equal("Time", Text(menu, "_resultsPanel._fullStatsPanel._additionalTitle"));

                Assert.True(GameRun.Tap(menu, "_resultsPanel._shortStatsBtn"));
                Assert.Equal(0f, Alpha(menu, "_resultsPanel._fullResultsCanvas"));
                Assert.Equal(1f, Alpha(menu, "_resultsPanel._shortResultsCanvas"));
                // Going back to the short view makes the full-table button reachable again.
                Assert.True(GameRun.At(menu, "_resultsPanel._fullStatBtn").activeSelf);

                Assert.True(GameRun.Tap(menu, "_rewardsPanel._closeButton"));
                // Unity's overloaded == reports a destroyed object as null while the C# reference
                // is not null. Assert.Null would therefore not see the closed screen, so == is
                // used.
                Assert.True(menu == null);
                Assert.Null(ShowingPopUp());
            }
        }

        [Fact]
        public void SurviveShowsOnlyTheTable()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                var result = Draw();
                // Only the game mode differs from the draw.
                result.GameMode = (int)RoundType.SURVIVE;
                SharedLogicCommand.BattleResultsModule.RegisterResult(result);
                var menu = BackToHangar();

                // A SURVIVE result opens straight on the full table with all five players. The
                // extra column reads Survivors, and neither toggle button takes a tap.
                Assert.Equal(1f, Alpha(menu, "_resultsPanel._fullResultsCanvas"));
                Assert.Equal(5, Rows(menu, "_resultsPanel._fullStatsPanel._teamGroupCont").Count);
                Assert.Equal("Survivors", Text(menu, "_resultsPanel._fullStatsPanel._additionalTitle"));
                Assert.False(GameRun.Tap(menu, "_resultsPanel._fullStatBtn"));
                Assert.False(GameRun.Tap(menu, "_resultsPanel._shortStatsBtn"));
            }
        }

        [Fact]
        public void RowsShowProfilesNamesAndLeaversAndKeepWhatAFailedFetchLeaves()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                var known = Guid.NewGuid();
                GameServer.SetProfile(known, new SubmarinesPlayerProfile { PlayerId = known, Nick = "Nemo", Level = 5, Achievements = new List<Achievement>() });
                var result = Draw();
                // Three gets the known profile, Mixed an id with no profile, and Enemy and the
                // local Me are marked as leavers.
                result.PlayerStats[0].playerId = known;
                result.PlayerStats[2].playerId = Guid.NewGuid();
                result.PlayerStats[3].leftGame = true;
                result.PlayerStats[1].leftGame = true;
                SharedLogicCommand.BattleResultsModule.RegisterResult(result);
                var menu = BackToHangar();

                // Ranking still comes from the scores: Mixed, Three, Me. This holds even though
                // Mixed's name ends up blank.
                var ours = Rows(menu, "_resultsPanel._yourTeamStats._teamGroupCont");
                var theirs = Rows(menu, "_resultsPanel._enemyTeamStats._teamGroupCont");
                // The fetched profile's name; the unknown player's row stays as it was, counters set.
                Assert.Equal(new[] { "", "Nemo" }, ours.Take(2).Select(Name));
                Assert.Equal("2", Text(ours[0], "_killsText"));
                Assert.Equal("1", Text(ours[0], "_assistsText"));
                Assert.Equal(new[] { "Ace", "Enemy" }, theirs.Select(Name));
                // Ace's default rank of 3 from Scores shows as the level text.
                Assert.Equal("3", Text(theirs[0], "_playerInfo._rank._rank._levelText"));
                // A leaver is grey, the local player stays white though he left.
                Assert.Equal(Color.gray, GameRun.At(theirs[1], "_killsText").GetComponent<TextMeshProUGUI>().color);
                Assert.Equal(Color.white, GameRun.At(theirs[0], "_killsText").GetComponent<TextMeshProUGUI>().color);
                Assert.Equal(Color.white, GameRun.At(ours[2], "_killsText").GetComponent<TextMeshProUGUI>().color);
                // The local row is bold as well as white.
                Assert.Equal(FontStyles.Bold, GameRun.At(ours[2], "_killsText").GetComponent<TextMeshProUGUI>().fontStyle);
            }
        }

        [Fact]
        public void WithoutAResultTheScreenFillsNothing()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                // Nothing is registered, so the hangar load opens no pop-up.
                Assert.Null(GameRun.Module<BattleResultsModule>().Result);
                Assert.Null(BackToHangar());

                // The screen is opened by hand and asked to fill from the empty module.
                var menu = Object.FindObjectOfType<NotificationGui>().Show<UiBattleResultMenu>();
                menu.ShowResults();
                GameRun.Steps(5);

                // Titles and time stay empty, and no rows are made.
                Assert.Equal("", Text(menu, "_titlePanelText"));
                Assert.Equal("", Text(menu, "_resultsPanel._timeText"));
                Assert.Empty(Rows(menu, "_resultsPanel._yourTeamStats._teamGroupCont"));
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._closeButton"));
                Assert.Null(ShowingPopUp());
            }
        }

        [Fact]
        public void TheLevelBarShowsTheProgressAndThePrizes()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                // 120 experience gives level 2, whose bar reads 120/300.
                SharedLogicCommand.ExperienceModule.AddExperience(120);
                Assert.Equal(2, GameRun.Module<ExperienceModule>().Level);
                SharedLogicCommand.BattleResultsModule.RegisterResult(Draw());
                var menu = BackToHangar();

                var progress = GameRun.At(menu, "_rewardsPanel._levelProgress");
                // Main bar: 120/300 = 0.4. The plain-reward bar adds the result's 30: 150/300 =
                // 0.5. The premium bar counts 60: 180/300 = 0.6.
                Assert.Equal(0.4f, GameRun.At(progress, "_slider").GetComponent<Slider>().value, 3);
                Assert.Equal(0.5f, GameRun.At(progress, "_simpleRewardExp").GetComponent<Slider>().value, 3);
                Assert.True(GameRun.At(progress, "_simpleRewardExp").activeSelf);
                Assert.Equal(0.6f, GameRun.At(progress, "_premiumRewardExp").GetComponent<Slider>().value, 3);
                Assert.Equal("120/300", Text(progress, "_expText"));
                Assert.Equal("2", Text(progress, "_currentLevelText._levelText"));
                // Below the last level the next level, 3, is labelled.
                Assert.True(GameRun.At(progress, "_nextLevelText").activeSelf);
                Assert.Equal("3", Text(progress, "_nextLevelText._levelText"));
            }
        }

        [Fact]
        public void WithPremiumOnlyThePremiumBarShowsTheEarnedExperience()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                SharedLogicCommand.ExperienceModule.AddExperience(120);
                GameRun.Module<PremiumModule>().AddPremiumDays(3);
                SharedLogicCommand.BattleResultsModule.RegisterResult(Draw());
                var menu = BackToHangar();

                var progress = GameRun.At(menu, "_rewardsPanel._levelProgress");
                // With premium active the plain-reward bar hides. The premium bar is (120 + 30) /
                // 300 = 0.5, the result's own 30 with nothing added.
                Assert.False(GameRun.At(progress, "_simpleRewardExp").activeSelf);
                Assert.Equal(0.5f, GameRun.At(progress, "_premiumRewardExp").GetComponent<Slider>().value, 3);
                Assert.Equal(0.4f, GameRun.At(progress, "_slider").GetComponent<Slider>().value, 3);
            }
        }

        [Fact]
        public void AtTheLastLevelTheNextLevelLabelHides()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                // 1100 experience reaches level 5, which is the last level.
                SharedLogicCommand.ExperienceModule.AddExperience(1100);
                Assert.True(GameRun.Module<ExperienceModule>().IsMaxLevel(GameRun.Module<ExperienceModule>().Level));
                SharedLogicCommand.BattleResultsModule.RegisterResult(Draw());
                var menu = BackToHangar();

                var progress = GameRun.At(menu, "_rewardsPanel._levelProgress");
                Assert.False(GameRun.At(progress, "_nextLevelText").activeSelf);
                Assert.Equal("5", Text(progress, "_currentLevelText._levelText"));
            }
        }

        [Fact]
        public void TheRosterShowsAlliesAndEnemiesByBoatAndDropsTheDestroyed()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                // The sprite database is replaced with just these four named sprites, so icon
                // choice can be checked by name.
                GameRun.Set(GameRun.Module<SpritesDatabase>(), "_sprites", new List<Sprite> { Art("BoatType_Sub"), Art("BoatType_Sub_Big"), Art("BoatType_Attack"), Art("BoatType_Attack_Big") });
                var allies = TeamPanel(true);
                var enemies = TeamPanel(false);

                Ship(1, "west_t01", 0, true);
                var ally = Ship(2, "east_t01", 0);
                var enemy = Ship(3, "west_t01", 1);
                // Two frames let the spawns reach both panels.
                GameRun.Steps(2);

                // Ships 1 and 2 fill the ally panel. ours[1] is the ally east_t01, as its dead
                // colour shows below. ours[0] is the local west_t01 with the attack icon and no
                // shift.
                var ours = Icons(allies);
                Assert.Equal(2, ours.Count);
                Assert.Equal("BoatType_Attack", ours[0]._Icon.sprite.name);
                Assert.NotEqual(new Vector2(6f, 0f), ours[0]._Icon.GetComponent<RectTransform>().offsetMax);
                // The submarine's icons, shifted 6 units.
                Assert.Equal("BoatType_Sub", ours[1]._Icon.sprite.name);
                Assert.Equal("BoatType_Sub_Big", ours[1]._IconBig.sprite.name);
                Assert.Equal(new Vector2(6f, 0f), ours[1]._Icon.GetComponent<RectTransform>().offsetMax);
                Assert.Equal(new Vector2(6f, 0f), ours[1]._Icon.GetComponent<RectTransform>().offsetMin);
                // A live ally uses the panel's ally colour, and its big icon uses the big colour.
                Assert.Equal(PanelColor(allies, "_allyColor"), ours[1]._Icon.color);
                Assert.Equal(PanelColor(allies, "_bigColor"), ours[1]._IconBig.color);
                var theirs = Icons(enemies);
                Assert.Single(theirs);
                // The lone enemy west_t01 appears only in the enemy panel, in the enemy colour.
                Assert.Equal(PanelColor(enemies, "_enemyColor"), theirs[0]._Icon.color);

                // Health 0 turns the icon to the dead colour but keeps it in the panel.
                ally.Ship.Fireable.Health = 0;
                GameRun.Steps(1);
                Assert.Equal(PanelColor(allies, "_deadColor"), ours[1]._Icon.color);

                // Coming back raises the spawn again; the panel adds no second icon.
                ally.ForceRespawn();
                GameRun.Steps(1);
                Assert.Equal(2, Icons(allies).Count);
                Assert.Equal(PanelColor(allies, "_allyColor"), ours[1]._Icon.color);

                // Destroying the object is what removes an icon. The ally panel keeps its two.
                Object.Destroy(enemy.gameObject);
                GameRun.Steps(1);
                Assert.Empty(Icons(enemies));
                Assert.Equal(2, Icons(allies).Count);
            }
        }

        [Fact]
        public void TheTakenRewardOfAMatchReachesTheProfileOnceAndStays()
        {
            using (var run = new GameRun())
            {
                var menu = PlayToResult(run);
                var panel = Object.FindObjectOfType<UiPlayerPanel>();
                // Plain reward: 100 money, 5 league points, 10 experience.
                Assert.Equal(new[] { "Reward", "100", "5", "10" }, Reward(menu, "_rewardItem"));
                // The boat's daily bonus, 100, is paid as the result is registered.
                Assert.Equal("1200", Text(panel, "_ingameMoneyText"));
                Assert.Equal("0/100", Text(panel, "_expText"));

                Assert.True(GameRun.Tap(menu, "_rewardsPanel._rewardItem._takeButton"));
                // 1200 + 100 = 1300 money, experience 0 + 10 of 100, and the league score 5.
                Assert.Equal("1300", Text(panel, "_ingameMoneyText"));
                Assert.Equal("10/100", Text(panel, "_expText"));
                Assert.Equal(5, LeagueScore());
                // A second take, or the same match's reward asked again, pays nothing.
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._rewardItem._takeButton"));
                // Claiming again by the shown result's match id pays nothing once taken.
                SharedLogicCommand.BattleResultsModule.ClaimReward(GameRun.Module<BattleResultsModule>().Result.MatchId);
                Assert.Equal("1300", Text(panel, "_ingameMoneyText"));
                Assert.Equal("10/100", Text(panel, "_expText"));
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._closeButton"));

                // After a restart the figures are unchanged, so the taken reward was kept.
                run.StartToMainMenu();
                panel = Object.FindObjectOfType<UiPlayerPanel>();
                Assert.Equal("1300", Text(panel, "_ingameMoneyText"));
                Assert.Equal("10/100", Text(panel, "_expText"));
            }
        }

        [Fact]
        public void AMatchThatReachesLevelTwoShowsTheLevelUpInTheHangar()
        {
            using (var run = new GameRun())
            {
                // The experience of earlier matches.
                var menu = PlayToResult(run, () => SharedLogicCommand.ExperienceModule.AddExperience(90));
                // The 90 earlier experience plus the match's 10 makes 100, the bar's full mark
                // seen as 0/100 in the previous test, so level 2 is reached.
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._rewardItem._takeButton"));
                Assert.Equal(2, GameRun.Module<ExperienceModule>().Level);
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._closeButton"));

                // After the result closes, the level-up screen is the next pop-up, for level 2.
                var levelUp = Assert.IsType<UiLevelUpScreen>(ShowingPopUp());
                Assert.Equal(2, (int)GameRun.Field<object>(levelUp, "_levelToClaim"));
                Assert.True(GameRun.Tap(levelUp, "_takeButton"));
                // Taking the level leaves no levels to claim.
                Assert.Empty(GameRun.Module<ExperienceModule>().GetLevelsToClaim);
            }
        }

        [Fact]
        public void PremiumTakesTheDoubledRewardAndWithoutItTheShopIsOffered()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                GameRun.Module<PremiumModule>().AddPremiumDays(3);
                Registered("premium");
                var menu = BackToHangar();
                var soft = GameRun.Money(MoneyType.Soft);

                // Premium item: 200 money, 6 points, 60 experience, against the 30 experience of
                // Draw's result.
                Assert.Equal(new[] { "Premium reward", "200", "6", "60" }, Reward(menu, "_premiumRewardItem"));
                // With premium active, the plain take button and the buy-premium button are both
                // hidden.
                Assert.False(GameRun.At(menu, "_rewardsPanel._rewardItem._takeButton").activeSelf);
                Assert.False(GameRun.At(menu, "_rewardsPanel._premiumRewardItem._buyPremiumButton").activeSelf);
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._premiumRewardItem._takeButton"));
                Assert.Equal(soft + 200, GameRun.Money(MoneyType.Soft));
                Assert.Equal(60, GameRun.Module<ExperienceModule>().Exp);
                Assert.Equal(6, LeagueScore());
            }
            // A second run, this time without premium.
            using (var run = new GameRun())
            {
                run.ToHangar();
                Registered("plain");
                var menu = BackToHangar();
                var soft = GameRun.Money(MoneyType.Soft);

                Assert.False(GameRun.At(menu, "_rewardsPanel._premiumRewardItem._takeButton").activeSelf);
                // Buying premium closes the result pop-up and opens the premium shop, and no money
                // moves.
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._premiumRewardItem._buyPremiumButton"));
                Assert.Null(ShowingPopUp());
                Assert.IsType<UiPremiumShopMenu>(GameRun.Top);
                Assert.Equal(soft, GameRun.Money(MoneyType.Soft));
            }
        }

        [Fact]
        public void AClaimedOrClosedMatchPaysNothingAgainAlsoAfterARestart()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                var claimed = Registered("claimed");
                var menu = BackToHangar();
                // The plain reward is taken first, so the match counts as claimed.
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._rewardItem._takeButton"));
                var soft = GameRun.Money(MoneyType.Soft);
                // The second item, once premium is bought, pays nothing.
                GameRun.Module<PremiumModule>().AddPremiumDays(3);
                menu.ShowResults();
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._premiumRewardItem._takeButton"));
                Assert.Equal(soft, GameRun.Money(MoneyType.Soft));

                // After a restart, none of the calls below may pay for a claimed or closed match.
                run.StartToMainMenu();
                // The claimed result registered again and given or claimed again pays nothing.
                SharedLogicCommand.BattleResultsModule.RegisterResult(claimed);
                SharedLogicCommand.BattleResultsModule.GiveRewards("claimed");
                SharedLogicCommand.BattleResultsModule.ClaimReward("claimed");
                // A match ended through MatchEnd and registered only afterwards pays nothing when
                // claimed.
                SharedLogicCommand.BattleResultsModule.MatchEnd(new MatchEnd { MatchId = "closed" });
                Registered("closed");
                SharedLogicCommand.BattleResultsModule.ClaimReward("closed");
                // Only the registered match pays; given, its plain reward though premium is on.
                Registered("given");
                // GiveRewards for an id that was never registered pays nothing.
                SharedLogicCommand.BattleResultsModule.GiveRewards("other");
                Assert.Equal(soft, GameRun.Money(MoneyType.Soft));
                SharedLogicCommand.BattleResultsModule.GiveRewards("given");
                // 100 is the plain amount, half of the premium item's 200.
                Assert.Equal(soft + 100, GameRun.Money(MoneyType.Soft));
            }
        }

        [Fact]
        public void BackFromThePremiumShopTheRewardIsThereAndTakenOnce()
        {
            using (var run = new GameRun())
            {
                var menu = PlayToResult(run);
                var main = Object.FindObjectOfType<UiMainScreenController>();
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._premiumRewardItem._buyPremiumButton"));
                // Leaving the shop without buying brings the result pop-up back.
                Assert.True(GameRun.Tap(main, "_backButton"));
                menu = Assert.IsType<UiBattleResultMenu>(ShowingPopUp());
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._premiumRewardItem._buyPremiumButton"));
                // The first card is bought and the top screen's _buttonA tapped twice; premium is
                // active on the way back.
                Assert.True(GameRun.Tap(GameRun.Top, "_cards.0._buyButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));
                Assert.True(GameRun.Tap(main, "_backButton"));

                menu = Assert.IsType<UiBattleResultMenu>(ShowingPopUp());
                var soft = GameRun.Money(MoneyType.Soft);
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._premiumRewardItem._takeButton"));
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._premiumRewardItem._takeButton"));
                // Two taps pay once: 200 money, 20 experience (the match's 10 doubled) and 6
                // league points.
                Assert.Equal(soft + 200, GameRun.Money(MoneyType.Soft));
                Assert.Equal(20, GameRun.Module<ExperienceModule>().Exp);
                Assert.Equal(6, LeagueScore());
            }
        }

        [Fact]
        public void PremiumExperienceIsOneFigureInTheDescriptionTheItemAndThePay()
        {
            using (var run = new GameRun())
            {
                var menu = PlayToResult(run, () => GameRun.Module<PremiumModule>().AddPremiumDays(3));
                // The plain item shows 10 and the premium item 20, the same figure that taking it
                // adds.
                Assert.Equal("10", Text(menu, "_rewardsPanel._rewardItem._experience"));
                Assert.Equal("20", Text(menu, "_rewardsPanel._premiumRewardItem._experience"));
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._premiumRewardItem._takeButton"));
                Assert.Equal(20, GameRun.Module<ExperienceModule>().Exp);
                Assert.True(GameRun.Tap(menu, "_rewardsPanel._closeButton"));

                Assert.True(GameRun.Tap(Object.FindObjectOfType<UiPlayerPanel>(), "_premiumDetails"));
                // The premium details show the factor as X2, matching 10 to 20.
                Assert.Equal("X2", GameRun.Text(GameRun.Top, "_expValue"));
            }
        }
    }
}
