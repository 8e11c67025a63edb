/*
 * Covers the main menu: the weekly event popup and its background, bottom-bar navigation and quit
 * confirmation, the chat and shop markers, the battle map, the top player panel, the upgrade
 * badge, and startup handling of ended league seasons and league offers. Each test starts a
 * GameRun and reaches the menu with Start or StartToMainMenu. Some pass a beforeAccept callback
 * that changes state before the start screen is accepted. Fake servers are seeded before the start
 * so the menu reads that state as it opens. Tests then tap by field path, press Escape or step
 * frames, and check GUI order, active flags and module state.
 */
using System;
using System.Linq;
using DraviBex;
using DraviBex.Quests;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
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
    public class MainMenuTests
    {
        private static void Tap(object screen, string button)
        {
            Assert.True(GameRun.Tap(screen, button));
        }

        private static void Escape()
        {
            // Escape presses the key and then waits 60 frames so closing transitions finish before
            // the next assertion.
            Input.Press(KeyCode.Escape);
            GameRun.Steps(60);
        }

        private static GameObject PopUpBackground()
        {
            // Passing true makes FindObjectsOfType include inactive faders, which matters because
            // the background is looked up again after it is hidden. Single fails unless exactly
            // one fader is a direct child of the GUI canvas.
            return Object.FindObjectsOfType<SubmarinesCanvasGroupFader>(true).Single(f => f.transform.parent == GameRun.Gui.Canvas.transform).gameObject;
        }

        private static MonoBehaviour Attention()
        {
            // Looks the component up by its type name. Without the true argument only active
            // objects are searched, and Single requires exactly one.
            return Object.FindObjectsOfType<MonoBehaviour>().Single(b => b.GetType().Name == "UIMainMenuButtonsAttention");
        }

        [Fact]
        public void TheWeeklyEventPopsUpOnceOverTheMainScreen()
        {
            using (var run = new GameRun())
            {
                run.Start();
                // Accepting the start screen leaves the main screen as the top overlay with its
                // back object hidden.
                Tap(GameRun.Top, "_acceptButton");

                var main = Assert.IsType<UiMainScreenController>(GameRun.Gui.TopOverlay);
                Assert.False(GameRun.Field<GameObject>(main, "_backObject").activeSelf);
                // The event popup appears only once the daily reward has been taken.
                GameRun.TakeDailyReward();
                var popUp = Object.FindObjectOfType<UiEventScreen>();
                Assert.True(popUp.gameObject.activeSelf);
                Assert.StartsWith("Ends in ", GameRun.Field<TextMeshProUGUI>(popUp, "_timeEvent").text);
                Assert.Equal("Capture week", GameRun.Field<TextMeshProUGUI>(popUp, "_nameEvent").text);
                var background = PopUpBackground();
                Assert.True(background.activeSelf);
                // The popup is the last child of its parent and the background sits just below it,
                // so the background covers everything except the popup.
                Assert.Equal(background.transform.parent.childCount - 1, popUp.transform.GetSiblingIndex());
                Assert.Equal(popUp.transform.GetSiblingIndex() - 1, background.transform.GetSiblingIndex());
                Assert.True(background.GetComponent<Coffee.UIExtensions.UIEffectCapturedImage>().enabled);

                // Right after the close button the popup still exists three frames later and is
                // gone after 60 more. The background is then inactive and back at sibling index 0.
                GameRun.Field<Button>(popUp, "_closeButton").onClick.Invoke();
                GameRun.Steps(3);
                Assert.NotNull(Object.FindObjectOfType<UiEventScreen>());
                GameRun.Steps(60);
                Assert.Null(Object.FindObjectOfType<UiEventScreen>());
                Assert.False(background.activeSelf);
                Assert.Equal(0, background.transform.GetSiblingIndex());

                // Going through the start again shows no popup, so the event pops up once.
                run.StartToMainMenu();
                Assert.Null(Object.FindObjectOfType<UiEventScreen>());
            }
        }

        [Fact]
        public void AfterTheFirstBattleTutorialNoPopUpShowsForTenSeconds()
        {
            using (var run = new GameRun())
            {
                // Setting the flag before accept keeps the event popup away. The flag is still set
                // right after start and clears by itself after 600 frames.
                run.StartToMainMenu(beforeAccept: () => SharedLogicCommand.TutorialModule.SetIsFirstAfterBattleTutorial(true));

                Assert.Null(Object.FindObjectOfType<UiEventScreen>());
                var tutorial = ContainerHolder.Container.Resolve<TutorialModule>();
                Assert.True(tutorial.IsFirstAfterBattleTutorial);
                GameRun.Steps(600);
                Assert.False(tutorial.IsFirstAfterBattleTutorial);
            }
        }

        [Fact]
        public void TheEventGoesToTheWeeklyQuestsAndAChestlessEventKeepsTheRewardLine()
        {
            using (var run = new GameRun())
            {
                // With the chest definitions cleared before accept, the event has no chest. Its
                // reward text is still there but empty.
                run.StartToMainMenu(beforeAccept: () => ContainerHolder.Container.Resolve<Definitions>().PirateBoxChestDefs.Clear());
                GameRun.TakeDailyReward();
                var popUp = Object.FindObjectOfType<UiEventScreen>();
                Assert.Equal("", GameRun.Field<TextMeshProUGUI>(popUp, "_rewardEvent").text);

                // The go button opens the quest tabs and closes the event popup.
                Tap(popUp, "_goButton");

                Assert.IsAssignableFrom<QuestsTabsScreen>(GameRun.Top);
                Assert.Null(Object.FindObjectOfType<UiEventScreen>());
            }
        }

        [Fact]
        public void TheBottomBarStepsBackToTheBoatMenuAndAsksBeforeQuitting()
        {
            using (var run = new GameRun())
            {
                var main = run.StartToMainMenu();
                var back = GameRun.Field<GameObject>(main, "_backObject");

                // The boat menu is the first screen on top. Closing it through the GUI brings up a
                // new boat menu instance, so the stack is never left without one.
                var boats = Assert.IsType<UiBoatMenuController>(GameRun.Top);
                Assert.False(back.activeSelf);
                GameRun.Gui.Close(boats.gameObject);
                Assert.IsType<UiBoatMenuController>(GameRun.Top);
                Assert.NotSame(boats, GameRun.Top);

                // Opening settings lights its glow and shows the back object. Escape turns both
                // off again and returns to the boat menu.
                Tap(main, "_settingsButton");
                Assert.IsType<UISettings>(GameRun.Top);
                Assert.True(GameRun.Field<Image>(main, "_settingsGlow").gameObject.activeSelf);
                Assert.True(back.activeSelf);

                Escape();
                Assert.IsType<UiBoatMenuController>(GameRun.Top);
                Assert.False(GameRun.Field<Image>(main, "_settingsGlow").gameObject.activeSelf);
                Assert.False(back.activeSelf);

                // Back on the boat menu asks "ARE YOU SURE?". Escape leaves that box on top,
                // button B cancels without a quit request, and button A below requests the quit.
                Tap(main, "_backButton");
                var box = Assert.IsType<MessageBoxView>(GameRun.Top);
                Assert.Equal("ARE YOU SURE?", GameRun.Field<TextMeshProUGUI>(box, "_captionTMP").text);
                Escape();
                Assert.Same(box, GameRun.Top);
                GameRun.Field<GameObject>(box, "_buttonB").GetComponent<Button>().onClick.Invoke();
                GameRun.Steps(5);
                Assert.IsType<UiBoatMenuController>(GameRun.Top);
                Assert.False(Application.quitRequested);

                Tap(main, "_backButton");
                GameRun.Field<GameObject>(GameRun.Top, "_buttonA").GetComponent<Button>().onClick.Invoke();
                Assert.True(Application.quitRequested);
            }
        }

        [Fact]
        public void TheShopLightsItsIconAndTheChatMarksMessagesAfterFiveSeconds()
        {
            using (var run = new GameRun())
            {
                var main = run.StartToMainMenu();
                var marker = GameRun.Field<Image>(main, "_chatMarker").gameObject;

                // A message sent right after the menu opens leaves the chat marker off. One sent
                // 120 frames later turns it on, and opening the chat clears it.
                ChatServer.Send("Bob", "hello");
                GameRun.Steps(1);
                Assert.False(marker.activeSelf);
                GameRun.Steps(120);
                ChatServer.Send("Bob", "again");
                GameRun.Steps(1);
                Assert.True(marker.activeSelf);
                Tap(main, "_chatButton");
                Assert.False(marker.activeSelf);

                // The shop icon stays yellow while the shop is open and turns white once Escape
                // has closed it.
                Tap(main, "_shopButton");
                Assert.IsType<UiPremiumShopMenu>(GameRun.Top);
                Assert.Equal(Color.yellow, GameRun.Field<Image>(main, "_shopIcon").color);
                Escape();
                Assert.Equal(Color.white, GameRun.Field<Image>(main, "_shopIcon").color);
            }
        }

        [Fact]
        public void TheMapTurnsTheBattleButtonOffTillItCloses()
        {
            using (var run = new GameRun())
            {
                var main = run.StartToMainMenu();

                // The battle button opens the map with a play mode already toggled on. The main
                // screen stays the top overlay, and its battle button is disabled until the map
                // closes.
                Tap(main, "_battleButton");

                var map = Assert.IsType<MapScreen>(GameRun.Top);
                Assert.True(GameRun.Field<PlaymodeItem>(map, "SelectedPlaymode").GetComponent<Toggle>().isOn);
                Assert.Same(main, GameRun.Gui.TopOverlay);
                Assert.False(GameRun.Field<Button>(main, "_battleButton").interactable);

                Escape();

                Assert.Null(Object.FindObjectOfType<MapScreen>());
                Assert.True(GameRun.Field<Button>(main, "_battleButton").interactable);
                Assert.IsType<UiBoatMenuController>(GameRun.Top);
            }
        }

        [Fact]
        public void TheTopPanelShowsBalancesAndQueuesEachUnclaimedLevel()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var panel = Object.FindObjectOfType<UiPlayerPanel>();
                // A fresh profile starts with 1000 soft and 500 hard currency and "0/100"
                // experience, with the get-premium button shown instead of the premium details.
                Assert.Equal("1000", GameRun.Field<TextMeshProUGUI>(panel, "_ingameMoneyText").text);
                Assert.Equal("500", GameRun.Field<TextMeshProUGUI>(panel, "_realMoneyText").text);
                Assert.Equal("0/100", GameRun.Field<TextMeshProUGUI>(panel, "_expText").text);
                Assert.True(GameRun.Field<Button>(panel, "_getPremium").gameObject.activeSelf);
                Assert.False(GameRun.Field<Button>(panel, "_premiumDetails").gameObject.activeSelf);
                Assert.Same(GameRun.Field<Sprite>(panel, "_battleSprite"), GameRun.Field<Image>(panel, "_battleButtonImag").sprite);

                Tap(panel, "_buyMoneyReal");
                Assert.IsType<UiPremiumShopMenu>(GameRun.Top);
                Tap(panel, "_profileButton");
                Assert.IsType<UIPlayerProfileScreen>(GameRun.Top);

                // Adding 150 experience shows "150/300", a bar filled to 0.5 (150 of 300), and one
                // hidden level-up screen queued for level 2 with the advanced pirate box.
                SharedLogicCommand.ExperienceModule.AddExperience(150);

                Assert.Equal("150/300", GameRun.Field<TextMeshProUGUI>(panel, "_expText").text);
                Assert.Equal(0.5f, GameRun.Field<Image>(panel, "_expProgressBar").fillAmount);
                var levelUp = Assert.Single(Object.FindObjectsOfType<UiLevelUpScreen>(true));
                Assert.Equal(2, (int)GameRun.Field<object>(levelUp, "_levelToClaim"));
                Assert.Equal("piratebox_advanced", GameRun.Field<PirateBoxChestDef>(levelUp, "_box").Id);

                // Reaching the menu again keeps a single level-up screen, so the unclaimed level
                // is not queued twice.
                run.StartToMainMenu();
                Assert.Single(Object.FindObjectsOfType<UiLevelUpScreen>(true));
            }
        }

        [Fact]
        public void TheUpgradeBadgeLightsWhenBlueprintsAndCoinsAllowAnUpgrade()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var attention = Attention();
                var badge = GameRun.Field<GameObject>(attention, "_upgradesAttention");
                Assert.True(badge.activeSelf);
                // The upgrade spends what made the badge light, turning it off. Adding hull
                // blueprints lights it again without stepping any frames.
                SharedLogicCommand.SubmarineUpgradesModule.TryUpgrade(SubmarineBlueprintType.Hull, 0, 30);
                Assert.False(badge.activeSelf);

                SharedLogicCommand.BlueprintModule.AddSubmarineHullBlueprints(1, 10, "test", "");

                Assert.True(badge.activeSelf);
            }
        }

        [Fact]
        public void AnEndedSeasonWithARewardQueuesItsResultOnceAndCountsTheLeagueQuests()
        {
            using (var run = new GameRun())
            {
                // The ended season is seeded before start. At level 3, place 4 carries a reward,
                // so one result menu is queued for season 3 and every "reach_league" quest gets
                // progress 1.
                LeagueServer.EndedSeasons.Add(new LeagueServer.EndedSeason { Season = 3, LeagueLevel = 3, DivisionPlace = 4 });

                run.StartToMainMenu();

                var result = Assert.Single(Object.FindObjectsOfType<UiLeagueResultMenu>(true));
                Assert.Equal(3, result.Season);
                var quests = ContainerHolder.Container.Resolve<QuestModule>();
                Assert.True(quests.AnyCompletedQuests);
                Assert.All(GameRun.Field<QuestModuleState>(quests, "State").Quests.Where(q => q.Id.StartsWith("reach_league")), q => Assert.Equal(1, q.Progress));
                var attention = Attention();
                // Turning the attention component off and on must not queue a second result menu.
                attention.gameObject.SetActive(false);
                attention.gameObject.SetActive(true);
                Assert.Single(Object.FindObjectsOfType<UiLeagueResultMenu>(true));
            }
        }

        [Fact]
        public void AnEndedSeasonWithoutARewardIsClaimedAtOnce()
        {
            using (var run = new GameRun())
            {
                // Place 30 carries no reward, so no result menu is created and season 3 is marked
                // claimed at startup.
                LeagueServer.EndedSeasons.Add(new LeagueServer.EndedSeason { Season = 3, LeagueLevel = 3, DivisionPlace = 30 });

                run.StartToMainMenu();

                Assert.Empty(Object.FindObjectsOfType<UiLeagueResultMenu>(true));
                Assert.True(ContainerHolder.Container.Resolve<LeaguesModule>().IsClaimed(3));
            }
        }

        [Fact]
        public void ALowScoreNearTheSeasonEndAddsTheLeagueOfferOnce()
        {
            using (var run = new GameRun())
            {
                // A score of 250 at league level 10, with the season ending in an hour, adds the
                // league offer. Re-enabling the attention component keeps it at a single offer.
                LeagueServer.LeagueLevel = 10;
                LeagueServer.Score = 250;
                LeagueServer.SeasonEnd = DateTime.UtcNow.AddHours(1);

                run.StartToMainMenu();

                var offers = ContainerHolder.Container.Resolve<SubmarineSpecialOffersModule>();
                Assert.True(offers.HasLeagueOffer());
                var attention = Attention();
                attention.gameObject.SetActive(false);
                attention.gameObject.SetActive(true);
                Assert.Single(GameRun.Field<SpecialOffersModuleState>(offers, "State").Offers);
            }
        }
    }
}
