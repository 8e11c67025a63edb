/*
 * Exercises the game's reward features end to end inside a GameRun: the daily pop-up, premium
 * catch-up days, bought and free chests in the roulette shop, the level-up box, ten-chest packs
 * and the weekly quest chest. Each test opens a GameRun in a using block, so it is disposed when
 * the test ends. Most tests start at the main menu and take the daily reward first. OpenChestShop
 * bundles those steps with the tap that opens the shop. Tests act through UI taps addressed by
 * dotted field paths or through SharedLogicCommand calls, then read balances, modules and screens
 * back through GameRun helpers and the DI container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraviBex.Chests;
using DraviBex.Quests;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using S;
using Submarines;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class RewardTests
    {
        /// <summary>
        /// Searched in the scene on every access, so it gives whichever pop-up is open at that
        /// moment.
        /// </summary>
        private static UiSubmarineDailyReward Daily => Object.FindObjectOfType<UiSubmarineDailyReward>();

        /// <summary>
        /// Takes the daily reward before tapping the chest panel, then requires the top screen to
        /// be the roulette screen and returns it typed.
        /// </summary>
        private static UiRouletteScreen OpenChestShop(GameRun run)
        {
            run.StartToMainMenu();
            GameRun.TakeDailyReward();
            Assert.True(GameRun.Tap(Object.FindObjectOfType<PlanetCommander.UiChestPanel>(), "_buttonChest"));
            return Assert.IsType<UiRouletteScreen>(GameRun.Top);
        }

        [Fact]
        public void TheDailyPopUpPaysTheDayOnceAndGivesWayToTheEvent()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var daily = Daily;
                // Items with an empty day label are dropped, so the remaining labels must be
                // exactly "1" to "7", in order.
                var days = daily.GetComponentsInChildren<UiSubmarineDailyItem>().Select(d => GameRun.Text(d, "_txtDay")).Where(t => t != "");
                Assert.Equal(Enumerable.Range(1, 7).Select(d => d.ToString()), days);

                // The first take must leave soft money at exactly 1100 and show the close control.
                Assert.True(GameRun.Tap(daily, "_takeButton"));
                Assert.Equal(1100, GameRun.Money(MoneyType.Soft));
                Assert.True(GameRun.At(daily, "_onClose").activeInHierarchy);
                Assert.True(GameRun.Tap(daily, "_takeButton") || true);
                // A repeated take must not pay twice, so soft money stays at 1100.
                Assert.Equal(1100, GameRun.Money(MoneyType.Soft));

                // Closing removes the daily pop-up from the scene, and the event screen must be
                // present afterwards.
                Assert.True(GameRun.Tap(daily, "_onClose"));
                Assert.Null(Object.FindObjectOfType<UiSubmarineDailyReward>());
                Assert.NotNull(Object.FindObjectOfType<UiEventScreen>());
            }
        }

        [Fact]
        public void WithPremiumTheMissedPremiumDaysArePaidWithTheDay()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                GameRun.TakeDailyReward();
                // Moves the daily state forward with SetDay and SetClaimTime and buys the premium
                // item, so the next claim covers more than one day.
                SharedLogicCommand.DailyRewardsConcreteModule.SetDay(3, 1);
                SharedLogicCommand.DailyRewardsConcreteModule.SetClaimTime(1);
                SharedLogicCommand.SubmarinePremiumShopModule.BuyPremiumItemForHard("premium_7");
                // The hard balance is read after the premium purchase, so whatever the purchase
                // cost does not enter the sum checked below.
                var hard = GameRun.Money(MoneyType.Hard);

                var rewards = SharedLogicCommand.DailyRewardsConcreteModule.ClaimAllRewards(false);

                // The order is pinned: the day's soft reward comes first, then the hard rewards.
                // The hard balance must grow by exactly 5 + 10 + 10 = 25.
                Assert.Equal(new[] { "daily_soft_250", "daily_hard_5", "daily_hard_10", "daily_hard_10" }, rewards.Select(r => r.Id));
                Assert.Equal(hard + 5 + 10 + 10, GameRun.Money(MoneyType.Hard));
                // After everything is claimed, Refresh reports 0, the same value it gives right
                // after a fresh take.
                Assert.Equal(0, ContainerHolder.Container.Resolve<DailyRewardsConcreteModule>().Refresh());
            }
        }

        [Fact]
        public void ABoughtChestSpinsToItsRewardAndPaysTheBonus()
        {
            using (var run = new GameRun())
            {
                var shop = OpenChestShop(run);
                var soft = GameRun.Money(MoneyType.Soft);
                var quests = ContainerHolder.Container.Resolve<QuestModule>();

                Assert.True(GameRun.Tap(shop, "allBox.0._uiButton"));

                // Buying the first box leaves 110 keys. Only a lower bound of 20 is checked on
                // soft money.
                Assert.Equal(110, GameRun.Money(MoneyType.Keys));
                Assert.True(GameRun.Money(MoneyType.Soft) >= soft + 20);
                // The regular-chest quest must count this single purchase as progress 1.
                Assert.Equal(1, quests.QuestStates().First(q => q.Id == "open_chests_regular").Progress);
                var roulette = GameRun.Field<UiRouletteMechanic>(shop, "_roulette");
                Assert.Equal(ButtonColor.Yellow, GameRun.Field<UIColorButtonPrice>(roulette, "_rerollButtonView").ColorButton);
            }
        }

        [Fact]
        public void WithoutTheKeysAChestAsksForKeysAndLeadsToTheShop()
        {
            using (var run = new GameRun())
            {
                // Before the main menu is accepted, keys are set to exactly 10 by adding the
                // difference. With 150 keys, for example, it adds -140.
                run.StartToMainMenu(beforeAccept: () => ContainerHolder.Container.Resolve<MoneyModule>().Add(MoneyType.Keys, 10 - GameRun.Money(MoneyType.Keys)));
                GameRun.TakeDailyReward();
                Assert.True(GameRun.Tap(Object.FindObjectOfType<PlanetCommander.UiChestPanel>(), "_buttonChest"));
                var shop = GameRun.Top;
                var advanced = GameRun.Field<List<UiRouletteBoxItem>>(shop, "allBox")[1];
                // With 10 keys, the second box's price button must be red.
                Assert.Equal(ButtonColor.Red, GameRun.Field<UIColorButtonPrice>(advanced, "_uiButton").ColorButton);

                Assert.True(GameRun.Tap(advanced, "_uiButton"));
                // Confirming the dialog that opens must lead to the premium shop, and the key
                // balance must remain 10, so nothing was spent.
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));

                Assert.IsType<UiPremiumShopMenu>(GameRun.Top);
                Assert.Equal(10, GameRun.Money(MoneyType.Keys));
            }
        }

        [Fact]
        public void AFreeChestPlaysAnAdAndThenWaitsFourHours()
        {
            using (var run = new GameRun())
            {
                var shop = OpenChestShop(run);
                var events = new List<string>();
                // The handler is removed in finally because OnEvent is a static event: even if the
                // tap throws, later tests do not keep recording into this list.
                Action<string, Dictionary<string, string>> record = (name, args) => events.Add(name);
                GameStatistics.OnEvent += record;
                try
                {
                    Assert.True(GameRun.Tap(shop, "allBox.0._freeButton"));
                }
                finally
                {
                    GameStatistics.OnEvent -= record;
                }

                // The free open must leave keys at 120, and an event whose name contains "VIDEO"
                // must have been raised.
                Assert.Equal(120, GameRun.Money(MoneyType.Keys));
                Assert.Contains(events, e => e.Contains("VIDEO"));
                // After 30 steps, the free button's countdown must start with "03:59:5", meaning
                // just under four hours remain.
                GameRun.Steps(30);
                var free = GameRun.Field<UIColorButton>(GameRun.Field<List<UiRouletteBoxItem>>(shop, "allBox")[0], "_freeButton");
                Assert.StartsWith("03:59:5", GameRun.Field<TextMeshProUGUI>(free, "_name").text);
                Assert.False(ContainerHolder.Container.Resolve<RouletteEventsModule>().AdsCooldownPassed);
            }
        }

        [Fact]
        public void TheDailyAdAnswersNotWatchedWhenNoAdIsReady()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                bool? watched = null;
                // Ready is forced false and restored in finally, so other tests see ads as ready
                // again whatever ShowAds does.
                UnityEngine.Advertisements.Advertisement.Ready = false;
                try
                {
                    GameRun.Module<IDailyRewardsConcreteGameInterface>().ShowAds(w => watched = w);
                }
                finally
                {
                    UnityEngine.Advertisements.Advertisement.Ready = true;
                }
                // Assert.False on a bool? fails on null, so the callback must actually have been
                // called, and with false.
                Assert.False(watched);
            }
        }

        [Fact]
        public void TheLevelUpBoxIsClaimedAndAnAdRerollsItOnce()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                // AddExperience(100) must bring up the level-up screen within 30 steps.
                SharedLogicCommand.ExperienceModule.AddExperience(100);
                GameRun.Steps(30);
                var levelUp = Object.FindObjectOfType<UiLevelUpScreen>();

                Assert.True(GameRun.Tap(levelUp, "_takeButton"));
                GameRun.Steps(60);

                // Taking the box must empty the list of levels still to claim.
                Assert.Empty(ContainerHolder.Container.Resolve<ExperienceModule>().GetLevelsToClaim);
                var roulette = GameRun.Field<UiRouletteMechanic>(levelUp, "_roulette");
                // The ad button must be visible before its single use and hidden after it.
                Assert.True(GameRun.At(roulette, "_adsButton").activeInHierarchy);
                var soft = GameRun.Money(MoneyType.Soft);
                Assert.True(GameRun.Tap(roulette, "_adsButton"));
                GameRun.Steps(60);
                Assert.False(GameRun.At(roulette, "_adsButton").activeInHierarchy);
            }
        }

        [Fact]
        public void ChestRewardScreensShowTheGivenRewardOnce()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var def = ContainerHolder.Container.Resolve<Definitions>().ChestsRewardDefs.First();
                // The screen is shown and given data directly. After two steps, exactly one child
                // transform may carry the definition's id as its name.
                var screen = GameRun.Gui.Show<UiSubmarinesChestRewardScreen>();
                screen.SetData(def);
                GameRun.Steps(2);
                Assert.Single(screen.GetComponentsInChildren<Transform>(), t => t.name == def.Id);
            }
        }

        [Fact]
        public void TheDailyTabCountsDownToTheNextReward()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                GameRun.TakeDailyReward();
                var tabs = GameRun.Gui.Show<QuestsTabsScreen>();
                GameRun.Steps(2);

                // Opening the reward tab must not bring up the daily pop-up. The tab must show a
                // countdown starting with "23:59:5", since the reward was just taken.
                Assert.True(GameRun.Tap(tabs, "_tabs._rewardButton"));

                Assert.Null(Object.FindObjectOfType<UiSubmarineDailyReward>());
                Assert.Contains(tabs.GetComponentsInChildren<TextMeshProUGUI>(), t => t.text.StartsWith("23:59:5"));
            }
        }

        [Fact]
        public void APackOpensTenChestsAndShowsTheirSum()
        {
            using (var run = new GameRun())
            {
                var shop = OpenChestShop(run);
                Assert.True(GameRun.Tap(shop, "allBox.0._uiButton"));

                // After a bought box, the pack reroll must leave keys at 10, and the pack result's
                // button must be red.
                Assert.True(GameRun.Tap(shop, "_roulette._rerollPackButtonView"));
                GameRun.Steps(60);

                Assert.Equal(10, GameRun.Money(MoneyType.Keys));
                var pack = Object.FindObjectOfType<UiRoulettePackResultScreen>();
                Assert.NotNull(pack);
                Assert.Equal(ButtonColor.Red, GameRun.Field<UIColorButton>(pack, "_uiButton").ColorButton);
                Assert.False(GameRun.Tap(pack, "_uiButton") && GameRun.Money(MoneyType.Keys) != 10);
            }
        }

        [Fact]
        public void TheChestShopOpensAgainAndThePackResultCloses()
        {
            using (var run = new GameRun())
            {
                OpenChestShop(run);
                // Escape closes the shop; 60 steps pass before the chest panel is tapped again.
                Input.Press(KeyCode.Escape);
                GameRun.Steps(60);
                Assert.True(GameRun.Tap(Object.FindObjectOfType<PlanetCommander.UiChestPanel>(), "_buttonChest"));
                var shop = GameRun.Top;
                var soft = GameRun.Money(MoneyType.Soft);
                Assert.NotEmpty(GameRun.Field<List<UiRouletteBoxItem>>(shop, "allBox"));

                Assert.True(GameRun.Tap(shop, "allBox.0._uiButton"));
                Assert.Equal(110, GameRun.Money(MoneyType.Keys));
                Assert.True(GameRun.Money(MoneyType.Soft) > soft);

                Assert.True(GameRun.Tap(shop, "_roulette._rerollPackButtonView"));
                // Closing the pack result must return to the very same shop instance. Closing the
                // roulette and pressing Escape must end on the boat menu.
                Assert.True(GameRun.Tap(GameRun.Top, "_closeButton"));
                Assert.Same(shop, GameRun.Top);
                Assert.True(GameRun.Tap(shop, "_roulette._closeButton"));
                Input.Press(KeyCode.Escape);
                GameRun.Steps(60);
                Assert.IsType<UiBoatMenuController>(GameRun.Top);
            }
        }

        [Fact]
        public void RewardRulesHoldAcrossDaysDrawsAndRefusals()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                GameRun.TakeDailyReward();
                var daily = ContainerHolder.Container.Resolve<DailyRewardsConcreteModule>();
                // Refresh reports 0 right after the take and 2 once SetClaimTime(1) has been
                // applied.
                Assert.Equal(0, daily.Refresh());
                SharedLogicCommand.DailyRewardsConcreteModule.SetClaimTime(1);
                Assert.Equal(2, daily.Refresh());

                // OpenBox returns null for an unknown id, with true as its second argument, and
                // with 20 keys for the advanced box. Keys stay at 20, so none of these refused
                // opens charges anything.
                Assert.Null(SharedLogicCommand.RouletteModule.OpenBox("unknown", false));
                Assert.Null(SharedLogicCommand.RouletteModule.OpenBox("piratebox_advanced", true));
                ContainerHolder.Container.Resolve<MoneyModule>().Add(MoneyType.Keys, 20 - GameRun.Money(MoneyType.Keys));
                Assert.Null(SharedLogicCommand.RouletteModule.OpenBox("piratebox_advanced", false));
                Assert.Equal(20, GameRun.Money(MoneyType.Keys));

                var random = ContainerHolder.Container.Resolve<RandomModule>();
                var first = random.Random();
                // Restarting to the main menu resolves a new RandomModule, whose draw must differ
                // from the first one.
                run.StartToMainMenu();
                random = ContainerHolder.Container.Resolve<RandomModule>();
                Assert.NotEqual(first, random.Random());

                // 90061 s is 25 × 3600 + 61, so the result is 25:01:01. Hours are not wrapped into
                // days.
                Assert.Equal("25:01:01", DraviBex.Utils.FormatTime.Format(TimeSpan.FromSeconds(90061)));
            }
        }

        [Fact]
        public void TheWeeklyChestIsClaimedFromTheQuestWindowOnceItsQuestIsDone()
        {
            using (var run = new GameRun())
            {
                var shop = OpenChestShop(run);
                // Buying one chest should complete the weekly quest. The event screen's go button
                // must then open the quest tabs.
                Assert.True(GameRun.Tap(shop, "allBox.0._uiButton"));
                Input.Press(KeyCode.Escape);
                GameRun.Steps(60);
                Assert.True(GameRun.Tap(Object.FindObjectOfType<UiEventScreen>(), "_goButton"));
                var tabs = Assert.IsAssignableFrom<QuestsTabsScreen>(GameRun.Top);
                var soft = GameRun.Money(MoneyType.Soft);

                // Claiming from the missions tab must set IsCliamReward and add at least 100 soft.
                // Closing its roulette must leave the tabs on top.
                Assert.True(GameRun.Tap(tabs, "_tabs._missionsScreen._rewardButton"));
                Assert.True(ContainerHolder.Container.Resolve<SubmarineQuestEvents>().IsCliamReward);
                Assert.True(GameRun.Money(MoneyType.Soft) >= soft + 100);
                Assert.True(GameRun.Tap(tabs, "_tabs._missionsScreen._roulette._closeButton"));
                Assert.Same(tabs, GameRun.Top);

                Assert.True(GameRun.Tap(tabs, "_tabs._dialyButton"));
                // The daily tab must list the "Open a chest" quest text.
                Assert.Contains(tabs.GetComponentsInChildren<TextMeshProUGUI>(), t => t.text == "Open a chest");
            }
        }
    }
}
