/*
 * Drives the league leaderboard, the own and other players' profile screens, chat, error dialogs
 * and league reward claims through the game's test harness. Each test makes a fresh GameRun, seeds
 * the fake servers before calling ToHangar so the client loads that state, then taps UI elements
 * by field path and steps frames until handlers have run. The helpers below open the leagues or
 * profile screen and check that it became the top screen, or type into an input field as a user
 * would. Assertions read text components by object name, module state resolved from the container,
 * or the GUI's top screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicBase;
using DraviBex.SharedLogicClient;
using PlayerProfile.Sources;
using PlayerProfile;
using S;
using Servers;
using Submarines;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class LeagueProfileTests
    {
        /// <summary>
        /// Gathers the text of each TextMeshProUGUI under root whose GameObject has this name, so a
        /// label can be checked without knowing where it sits in the hierarchy. Unity's
        /// GetComponentsInChildren without an argument skips inactive objects, so a hidden label is
        /// not found, and no match gives an empty array.
        /// </summary>
        private static string[] Texts(Component root, string name)
        {
            return root.GetComponentsInChildren<TextMeshProUGUI>().Where(t => t.name == name).Select(t => t.text).ToArray();
        }

        /// <summary>
        /// Fires onValueChanged and then onEndEdit with the new text, as typing and leaving the
        /// field would. The five frames that follow give listeners time to act, such as the popup
        /// that enables or disables its apply button.
        /// </summary>
        private static void Type(object root, string path, string text)
        {
            var field = GameRun.At(root, path).GetComponent<InputField>();
            field.text = text;
            field.onValueChanged.Invoke(text);
            field.onEndEdit.Invoke(text);
            GameRun.Steps(5);
        }

        /// <summary>
        /// Taps the leagues button on the boat menu and waits 30 frames for the screen to open. The
        /// test fails here unless the leaderboard is now on top, and the returned screen is the
        /// root for later paths.
        /// </summary>
        private static MonoBehaviour OpenLeagues()
        {
            Assert.True(GameRun.Tap(Object.FindObjectOfType<UiBoatMenuController>(), "_LeaguesButton"));
            GameRun.Steps(30);
            return Assert.IsType<UiLeaderboardScreenController>(GameRun.Top);
        }

        /// <summary>
        /// Same pattern for the profile button on the player panel, with five frames of waiting and
        /// the own profile screen expected on top.
        /// </summary>
        private static MonoBehaviour OpenProfile()
        {
            Assert.True(GameRun.Tap(Object.FindObjectOfType<UiPlayerPanel>(), "_profileButton"));
            GameRun.Steps(5);
            return Assert.IsType<UIPlayerProfileScreen>(GameRun.Top);
        }

        [Fact]
        public void TheLeaderboardRanksTheDivisionAndCountsDownTheSeason()
        {
            using (var run = new GameRun())
            {
                // League level 5 is expected to show as "Silver League". The local score of 1666
                // is the one the season result test looks for.
                LeagueServer.LeagueLevel = 5;
                LeagueServer.Score = 1666;
                // Adds 24 players to the same league, with scores from 2500 down to 200 in steps
                // of 100 (i = 23 gives 2500 - 2300). Together with the local player that makes the
                // 25 rows counted below.
                for (var i = 0; i < 24; i++)
                {
                    LeagueServer.AddPlayer("p" + i, 5, 2500 - i * 100);
                }
                run.ToHangar();

                var board = OpenLeagues();

                Assert.Contains("Silver League", Texts(board, "_name"));
                var division = GameRun.Field<Component>(board, "_divisionTop");
                // Rows are spread over the top, lower and middle containers of the division.
                // Distinct makes a row found through more than one container count once.
                var rows = new[] { "_TopItemContainer", "_DownItemContainer", "_itemContainer" }.SelectMany(c => GameRun.Field<GameObject>(division, c).GetComponentsInChildren<UiLeaderboardItem>()).Distinct();
                Assert.Equal(25, rows.Count());
                // The season countdown is expected to begin at 167:59, one minute short of 168
                // hours.
                Assert.Contains(Texts(board, "_time"), t => t.StartsWith("167:59"));
            }
        }

        [Fact]
        public void ARowOpensThePlayersProfileAndBackLeadsToTheMenu()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                var board = OpenLeagues();

                // The path goes through the division's top container to child 0 and that row's
                // button, which is the leader of the division.
                Assert.True(GameRun.Tap(board, "_divisionTop._TopItemContainer.0._button"));
                GameRun.Steps(5);
                var view = Assert.IsType<UIProfileViewScreen>(GameRun.Top);
                Assert.Contains("1", Texts(view, "_levelText"));

                Assert.True(GameRun.Tap(view, "_buttonBack"));
                // No frames are stepped here, so the back tap must close the view at once.
                Assert.IsNotType<UIProfileViewScreen>(GameRun.Top);
            }
        }

        [Fact]
        public void TheLeaderboardTakesARefreshAskedTwiceAndALoginAfterALogout()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                var board = (UiLeaderboard)OpenLeagues();

                // Two refresh requests in a row must not make any exception appear in the log
                // during the next 30 frames.
                board.UpdateData();
                board.UpdateData();
                Assert.DoesNotContain("Exception", GameRun.Logged(() => GameRun.Steps(30)));

                // An empty id and empty names act as a logout. The second call logs the player
                // back in under "Nemo", and the leagues client must then report that name.
                board.SetData(Guid.Empty, "", "");
                GameRun.Steps(30);
                board.SetData(GameRun.Module<ISharedLogic>().PlayerId, "Nemo", "");
                GameRun.Steps(30);
                Assert.Equal("Nemo", GameRun.Module<DraviBex.Leagues.LeaguesClient>().PlayerName);
            }
        }

        [Fact]
        public void AnotherPlayersProfileShowsItsExperienceAndAMissingOneEndsTheLoading()
        {
            using (var run = new GameRun())
            {
                LeagueServer.LeagueLevel = 5;
                // Bob's score of 5000 is above the local player's, so he fills the first top row
                // tapped below.
                var bob = LeagueServer.AddPlayer("Bob", 5, 5000);
                // A level 2 profile with 150 experience is expected to read "150/300".
                GameServer.SetProfile(bob, new SubmarinesPlayerProfile { PlayerId = bob, Nick = "Bob", Level = 2, Exp = 150 });
                run.ToHangar();

                Assert.True(GameRun.Tap(OpenLeagues(), "_divisionTop._TopItemContainer.0._button"));
                var view = Assert.IsType<UIProfileViewScreen>(GameRun.Top);
                Assert.Contains("150/300", Texts(view, "_expText"));
                Assert.True(GameRun.Tap(view, "_buttonBack"));

                // Opens the view directly and asks for an id no server knows. A profile canvas
                // group at full alpha shows that loading ended even though no profile came back.
                view = GameRun.Gui.Show<UIProfileViewScreen>(DraviBex.UI.GuiScreenType.Screen, false);
                view.RequestPlayerProfile(Guid.NewGuid());
                GameRun.Steps(5);
                Assert.Equal(1, GameRun.At(view, "_uiPlayerProfileTab._profileCanvasGroup").GetComponent<CanvasGroup>().alpha);
            }
        }

        [Fact]
        public void TheOwnProfileIsRenamedOnceFreeThenForGold()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                var profile = OpenProfile();
                // A new profile starts at "0/100" experience.
                Assert.Contains("0/100", Texts(profile, "_expText"));

                Assert.True(GameRun.Tap(profile, "_uiPlayerProfileTab._buttonEditPlayerName"));
                var popup = Assert.IsType<UIChangeNamePopupScreen>(GameRun.Top);
                // The first rename costs nothing. Once it is done, the price definition reports
                // 50.
                Assert.Contains("The first change of name is free", Texts(popup, "_textFreeFirstTime"));
                Type(popup, "_inputField", "Nemo");
                Assert.True(GameRun.Tap(popup, "_applyChangeNameButton"));
                Assert.Equal("Nemo", GameRun.Module<PlayerIdentity>().PlayerName);
                Assert.Equal(50, GameRun.Module<PlayerIdentity>().GetChangeNamePriceDef().CurrencyAmount);

                // Tapping the first title selects "title_cadet", and tapping it again clears the
                // title to null, so the element works as a toggle.
                Assert.True(GameRun.Tap(popup, "_uiSelectableElementsGrid._contentTransform.0._button"));
                Assert.Equal("title_cadet", GameRun.Module<PlayerTitlesModule>().Title.Id);
                Assert.True(GameRun.Tap(popup, "_uiSelectableElementsGrid._contentTransform.0._button"));
                Assert.Null(GameRun.Module<PlayerTitlesModule>().Title);

                // A 20-character name leaves the apply button not interactable.
                Type(popup, "_inputField", new string('x', 20));
                Assert.False(GameRun.At(popup, "_applyChangeNameButton").GetComponent<Button>().interactable);
            }
        }

        [Fact]
        public void AnAvatarAndAMedalAreChosenFromTheirGrids()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                var profile = OpenProfile();

                Assert.True(GameRun.Tap(profile, "_uiPlayerProfileTab._buttonEditAvatar"));
                // The edit button opens the avatar grid on top, and element 1 of that grid is
                // "avatar_navigator".
                Assert.True(GameRun.Tap(GameRun.Top, "_uiSelectableElementsGrid._contentTransform.1._button"));
                Assert.Equal("avatar_navigator", GameRun.Module<PlayerIdentity>().Avatar.Id);
                GameRun.Steps(30);

                // Medal slot 0 opens the medal grid. Picking element 1 fills slot 0 of the
                // equipped achievements.
                Assert.True(GameRun.Tap(profile, "_uiPlayerProfileTab._medalSlots.0._button"));
                var medals = GameRun.Top;
                Assert.True(GameRun.Tap(medals, "_uiSelectableElementsGrid._contentTransform.1._button"));
                Assert.NotNull(GameRun.Module<AchievementsModule>().Equipped[0]);
            }
        }

        [Fact]
        public void ASeasonResultOpensItsChestOnce()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                var board = OpenLeagues();

                Assert.True(GameRun.Tap(board, "FakeResultButton"));
                GameRun.Steps(5);
                var result = Object.FindObjectOfType<UiLeagueResultMenu>();
                // "1666" may be in the named score label or in any other text of the result menu,
                // so both lists are searched.
                Assert.Contains("1666", Texts(result, "_score").Concat(result.GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text)));

                // The roulette runs for 120 frames and marks season 3 claimed. Claiming that
                // season again through the command returns null.
                Assert.True(GameRun.Tap(result, "_startRouletteButton"));
                GameRun.Steps(120);
                Assert.True(GameRun.Module<LeaguesModule>().IsClaimed(3));
                Assert.Null(SharedLogicCommand.LeaguesModule.ClaimRewards(new SeasonEndInfo { Season = 3, LeagueLevel = 5, DivisionPlace = 5 }));
            }
        }

        [Fact]
        public void AChatMessageIsSentAndShownWithoutItsTags()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                GameRun.Steps(60);
                var main = Object.FindObjectOfType<UiMainScreenController>();

                Assert.True(GameRun.Tap(main, "_chatButton"));
                var window = Object.FindObjectsOfType<MonoBehaviour>().Single(b => b.GetType().Name == "UiSubmarineChatWindow");
                // The message count is taken before sending empty text, so the test can show that
                // sending nothing adds no message view.
                var before = window.GetComponentsInChildren<UiMsgChatView>().Length;
                Type(window, "_inputField", "");
                Assert.True(GameRun.Tap(window, "_sendButton"));
                GameRun.Steps(10);
                Assert.Equal(before, window.GetComponentsInChildren<UiMsgChatView>().Length);

                Type(window, "_inputField", "hi <b>all</b>");
                Assert.True(GameRun.Tap(window, "_sendButton"));
                GameRun.Steps(10);
                // The bold tags are stripped, and the message text shows as "hi all".
                Assert.Contains("hi all", window.GetComponentsInChildren<UiMsgChatView>().SelectMany(v => Texts(v, "_msg")));
            }
        }

        [Fact]
        public void FailedRequestsAndCommandsShowTheirDialogs()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                // The first rename is free. Hard currency is then set to zero by adding the
                // negated balance, so the second rename cannot be paid for.
                SharedLogicCommand.PlayerIdentity.SetPlayerName("Nemo");
                ContainerHolder.Container.Resolve<MoneyModule>().Add(MoneyType.Hard, -ContainerHolder.Container.Resolve<MoneyModule>().GetAmount(MoneyType.Hard));

                SharedLogicCommand.PlayerIdentity.SetPlayerName("Nemo2");
                GameRun.Steps(5);

                // The failed command opens a message box and leaves the name at "Nemo". The box
                // text, joined across all its labels, contains the player id.
                var box = Assert.IsType<MessageBoxView>(GameRun.Top);
                Assert.Equal("Nemo", GameRun.Module<PlayerIdentity>().PlayerName);
                Assert.Contains(ContainerHolder.Container.Resolve<ISharedLogic>().PlayerId.ToString(), box.GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text).Aggregate("", (a, b) => a + b));
            }
        }

        [Fact]
        public void AnUnreachableServerAsksToRetryAndASecondDeviceEndsTheSession()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                GameRun.Field<TutorialState>(GameRun.Module<TutorialModule>(), "State").Completed.Add("STEP1_SELECT_SHIP");
                // While the fake game server is offline, sending the profile brings up a "No
                // connection" dialog after 30 frames.
                GameServer.Offline = true;
                ContainerHolder.Container.Resolve<PlayerProfileClient>().SendProfile();
                GameRun.Steps(30);
                Assert.Equal("No connection", GameRun.Field<TextMeshProUGUI>(GameRun.Top, "_captionTMP").text);

                GameServer.Offline = false;
                // Once the server is back, the dialog's A button retries, and the profile is then
                // on the server.
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));
                Assert.True(GameServer.HasProfile(ContainerHolder.Container.Resolve<ISharedLogic>().PlayerId));

                // Opening a session for the same player id makes the next send report that the
                // game was started on another device.
                GameServer.OpenSession(ContainerHolder.Container.Resolve<ISharedLogic>().PlayerId);
                ContainerHolder.Container.Resolve<PlayerProfileClient>().SendProfile();
                GameRun.Steps(30);
                Assert.StartsWith("The game was started on another device.", GameRun.Field<TextMeshProUGUI>(GameRun.Top, "_descriptionTMP").text);
            }
        }

        [Fact]
        public void LeagueRewardsGoByPlaceAndAreClaimedOnce()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                var leagues = GameRun.Module<LeaguesModule>();
                // At league level 5, place 1 earns the epic box and place 2 the advanced box,
                // while place 21 has no reward at all.
                Assert.Equal("league_box_epic", leagues.GetRewardDef(new SeasonEndInfo { LeagueLevel = 5, DivisionPlace = 1 }).ChestId);
                Assert.Equal("league_box_advanced", leagues.GetRewardDef(new SeasonEndInfo { LeagueLevel = 5, DivisionPlace = 2 }).ChestId);
                Assert.Null(leagues.GetRewardDef(new SeasonEndInfo { LeagueLevel = 5, DivisionPlace = 21 }));

                // A season without a reward yields null but still counts as claimed. A season with
                // a reward yields a result the first time and null on any repeat claim.
                Assert.Null(SharedLogicCommand.LeaguesModule.ClaimRewards(new SeasonEndInfo { Season = 7, LeagueLevel = 5, DivisionPlace = 21 }));
                Assert.True(leagues.IsClaimed(7));
                Assert.NotNull(SharedLogicCommand.LeaguesModule.ClaimRewards(new SeasonEndInfo { Season = 8, LeagueLevel = 5, DivisionPlace = 1 }));
                Assert.Null(SharedLogicCommand.LeaguesModule.ClaimRewards(new SeasonEndInfo { Season = 8, LeagueLevel = 5, DivisionPlace = 1 }));
            }
        }
    }
}
