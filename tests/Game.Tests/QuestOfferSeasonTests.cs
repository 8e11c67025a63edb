/*
 * End-to-end tests of quests, the league special offer and season claims. They are driven by taps
 * on dotted field paths through GameRun.Tap, and by direct SharedLogicCommand.QuestModule calls
 * that check the module itself refuses what the UI refuses. OpenAChest opens a chest from the
 * hangar. OpenQuestsAfterAChest then closes the roulette, leaves with Escape, waits 60 steps and
 * opens the quest tabs through the boat menu, and Rows reads one text from each active row of a
 * tab. Module state is reached through its private "State" field, and results are checked as money
 * balances, row texts and logged messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraviBex.Quests;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using S;
using Servers;
using Submarines;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class QuestOfferSeasonTests
    {
        /// <summary>
        /// From the hangar: a chest opened in the chest shop, which is left for the boat menu.
        /// </summary>
        private static UiRouletteScreen OpenAChest(GameRun run)
        {
            run.ToHangar();
            Assert.True(GameRun.Tap(Object.FindObjectOfType<PlanetCommander.UiChestPanel>(), "_buttonChest"));
            var shop = Assert.IsType<UiRouletteScreen>(GameRun.Top);
            // The first box's button is tapped, and the shop is returned with its roulette still
            // open for the caller to close or reroll.
            Assert.True(GameRun.Tap(shop, "allBox.0._uiButton"));
            return shop;
        }

        private static QuestsTabsScreen OpenQuests()
        {
            // A UiBoatMenuController must be in the scene, so callers must be back on the boat
            // menu first.
            Assert.True(GameRun.Tap(Object.FindObjectOfType<UiBoatMenuController>(), "_missionsButton"));
            return Object.FindObjectOfType<QuestsTabsScreen>();
        }

        private static QuestsTabsScreen OpenQuestsAfterAChest(GameRun run)
        {
            Assert.True(GameRun.Tap(OpenAChest(run), "_roulette._closeButton"));
            Input.Press(KeyCode.Escape);
            // The 60 steps let the back-out finish before the missions button is looked up.
            GameRun.Steps(60);
            return OpenQuests();
        }

        private static IEnumerable<string> Rows(QuestsTabsScreen tabs, string screen, string text)
        {
            // Reads the private _activeQuest list of the QuestsScreen under the named tab and maps
            // each row to the named text, in list order. The Select is lazy, so texts are read
            // when the result is enumerated, not when Rows is called.
            return GameRun.Field<List<GameObject>>(GameRun.At(tabs, "_tabs." + screen).GetComponent<QuestsScreen>(), "_activeQuest").Select(r => GameRun.Text(r.transform, text));
        }

        [Fact]
        public void ADoneQuestsRewardIsTakenOnceAndItsRowGoes()
        {
            using (var run = new GameRun())
            {
                var tabs = OpenQuestsAfterAChest(run);
                Assert.Equal(new[] { "Open a chest", "Open 5 chests" }, Rows(tabs, "_dialyScreen", "_name"));
                var soft = GameRun.Money(MoneyType.Soft);

                Assert.True(GameRun.Tap(tabs, "_tabs._dialyScreen._activeQuest.0._takeButton"));

                // Taking the first daily quest pays 100 soft currency and removes its row.
                Assert.Equal(soft + 100, GameRun.Money(MoneyType.Soft));
                Assert.Equal(new[] { "Open 5 chests" }, Rows(tabs, "_dialyScreen", "_name"));
                // Called on the module directly, bypassing the UI, the second payout for the same
                // quest is refused, so the balance stays at soft + 100.
                SharedLogicCommand.QuestModule.GiveQuestRevenue("open_chests_regular", false);
                Assert.Equal(soft + 100, GameRun.Money(MoneyType.Soft));

                // The taken state outlives StartToMainMenu, and a freshly found quest screen still
                // lists only "Open 5 chests".
                run.StartToMainMenu();
                Assert.Equal(new[] { "Open 5 chests" }, Rows(OpenQuests(), "_dialyScreen", "_name"));
            }
        }

        [Fact]
        public void TheDoubledTakePaysTwiceOnceThenTheTabCountsTheCooldown()
        {
            using (var run = new GameRun())
            {
                var shop = OpenAChest(run);
                Assert.True(GameRun.Tap(shop, "_roulette._rerollPackButtonView"));
                var tabs = GameRun.Gui.Show<QuestsTabsScreen>();
                GameRun.Steps(2);
                Assert.True(GameRun.Tap(tabs, "_tabs._careerButton"));
                Assert.False(GameRun.At(tabs, "_tabs._dialyScreen._activeQuest.0._takeX2Button").activeSelf);
                var hard = GameRun.Money(MoneyType.Hard);

                Assert.True(GameRun.Tap(tabs, "_tabs._careerScreen._activeQuest.0._takeX2Button"));

                Assert.Equal(hard + 50, GameRun.Money(MoneyType.Hard));
                // The countdown is read right after the doubled take, so "03:59:5" allows four
                // hours less up to ten elapsed seconds.
                Assert.StartsWith("03:59:5", GameRun.Text(GameRun.At(tabs, "_tabs._careerScreen").transform, "_countresTMP"));
                // During the cooldown both the plain take on the same career row and a direct
                // module payout are refused.
                Assert.False(GameRun.Tap(tabs, "_tabs._careerScreen._activeQuest.0._takeButton"));
                SharedLogicCommand.QuestModule.GiveQuestRevenue("open_chests_achievement", false);
                Assert.Equal(hard + 50, GameRun.Money(MoneyType.Hard));

                var soft = GameRun.Money(MoneyType.Soft);
                SharedLogicCommand.QuestModule.QuestWatchAds("open_chests_regular");
                SharedLogicCommand.QuestModule.SetAdsRevenueX2TimeStamp();
                // With the doubled-reward timestamp just set, the doubled payout leaves the
                // balance unchanged, yet the plain take through the UI still pays 100.
                SharedLogicCommand.QuestModule.GiveQuestRevenue("open_chests_regular", true);
                Assert.Equal(soft, GameRun.Money(MoneyType.Soft));
                Assert.True(GameRun.Tap(tabs, "_tabs._dialyButton"));
                Assert.True(GameRun.Tap(tabs, "_tabs._dialyScreen._activeQuest.0._takeButton"));
                Assert.Equal(soft + 100, GameRun.Money(MoneyType.Soft));
            }
        }

        [Fact]
        public void AStoredQuestWhoseDefIsGoneIsLoggedAndLeftOutOfTheList()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                // The unknown quest is inserted first, so the known rows after it must still
                // appear, in order.
                GameRun.Field<QuestModuleState>(GameRun.Module<QuestModule>(), "State").Quests.Insert(0, new QuestState { Id = "retired_quest" });

                QuestsTabsScreen tabs = null;
                // Logged runs the action and its output is searched for the message. The screen is
                // captured in the outer variable.
                Assert.Contains("Not found quest def: retired_quest", GameRun.Logged(() => tabs = OpenQuests()));

                Assert.Equal(new[] { "Open a chest", "Open 5 chests" }, Rows(tabs, "_dialyScreen", "_name"));
                Assert.True(GameRun.Tap(tabs, "_tabs._missionsButton"));
                Assert.Equal(new[] { "Open a chest this week" }, Rows(tabs, "_missionsScreen", "_name"));
            }
        }

        [Fact]
        public void ARerollSwapsAnUnfinishedRegularQuestForAnotherOnceADay()
        {
            using (var run = new GameRun())
            {
                var tabs = OpenQuestsAfterAChest(run);
                Assert.Equal(new[] { "1/1", "1/5" }, Rows(tabs, "_dialyScreen", "_progress"));
                // A finished row (1/1) cannot be rerolled, while the unfinished one (1/5) can.
                Assert.False(GameRun.Tap(tabs, "_tabs._dialyScreen._activeQuest.0._rerollButton"));

                Assert.True(GameRun.Tap(tabs, "_tabs._dialyScreen._activeQuest.1._rerollButton"));

                Assert.Equal(new[] { "Open a chest", "Open 3 chests" }, Rows(tabs, "_dialyScreen", "_name"));
                Assert.Equal(new[] { "1/1", "0/3" }, Rows(tabs, "_dialyScreen", "_progress"));
                // The new quest starts at 0/3, and a second reroll on the same day is refused.
                Assert.False(GameRun.Tap(tabs, "_tabs._dialyScreen._activeQuest.1._rerollButton"));
                SharedLogicCommand.QuestModule.IncrementQuestById("open_chests_regular_3", 2);
                SharedLogicCommand.QuestModule.RerollQuest("open_chests_regular_3");
                // The direct reroll after progress 2 is refused too, since the day's reroll is
                // used, so the progress stays at 2.
                Assert.Equal(2, GameRun.Module<QuestModule>().QuestStates().Single(q => q.Id == "open_chests_regular_3").Progress);
            }
        }

        [Fact]
        public void ARerollDrawsOnlyAQuestOfItsClassThatTheProfileDoesNotHold()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var state = GameRun.Field<QuestModuleState>(GameRun.Module<QuestModule>(), "State");
                // Held reads the live state on each call, so every assert sees the ids after the
                // latest reroll.
                string[] Held() => state.Quests.Select(q => q.Id).ToArray();
                Assert.DoesNotContain("open_chests_regular_3", Held());

                SharedLogicCommand.QuestModule.RerollQuest("open_chests_regular");
                Assert.Contains("open_chests_regular_3", Held());
                // Setting LastRerollTime to DateTime.MinValue lifts the once-a-day limit for the
                // next reroll.
                state.LastRerollTime = DateTime.MinValue;
                SharedLogicCommand.QuestModule.RerollQuest("open_chests_regular_5");
                // open_chests_regular, no longer held, is drawn again for _5. The order shows each
                // replacement taking the place of the quest it replaced.
                Assert.Equal(new[] { "open_chests_regular_3", "open_chests_regular" }, Held().Where(id => id.Contains("regular")));

                // The weekly class has no quest left to draw: refused, the day's reroll kept.
                state.LastRerollTime = DateTime.MinValue;
                SharedLogicCommand.QuestModule.RerollQuest("open_chests_weekly");
                Assert.Contains("open_chests_weekly", Held());
                Assert.Equal(DateTime.MinValue, state.LastRerollTime);
            }
        }

        [Fact]
        public void TheLeagueOfferShowsOnTheBoatMenuAndIsSoldThroughTheStore()
        {
            using (var run = new GameRun())
            {
                LeagueServer.LeagueLevel = 10;
                // The score is one short of 300 and the season ends an hour from now. The fake
                // price 4.00m is shown as "4.00".
                LeagueServer.Score = 300 - 1;
                LeagueServer.SeasonEnd = DateTime.UtcNow.AddHours(1);
                FakeStore.SetPrice("offer_pack", 4.00m);

                run.StartToMainMenu();

                var panel = GameRun.Field<UiSpecialOfferBasePanel>(Object.FindObjectOfType<UiBoatMenuController>(), "_specialOfferPanel");
                var element = GameRun.Field<Transform>(panel, "_offerContainer").GetComponentInChildren<UiSpecialOfferElementBase>();
                Assert.Equal("League offer", GameRun.Text(element, "_nameText"));
                Assert.Equal("4.00", GameRun.Text(element, "_infoNewPrice"));
                Assert.True(GameRun.Tap(panel, "_buttonShop"));
                var shop = Assert.IsType<UiPremiumShopMenu>(GameRun.Top);
                // The first buy fails while FakeStore.Paid is false. Once paid, the buy gets as
                // far as the receipt check, which fails and is logged.
                Assert.Contains("Purchase failed: offer_pack", GameRun.Logged(() => GameRun.Tap(shop, "_cards.0._buyButton")));
                FakeStore.Paid = true;
                try
                {
                    Assert.Contains("Receipt check failed: offer_pack", GameRun.Logged(() => GameRun.Tap(shop, "_cards.0._buyButton")));
                }
                finally
                {
                    // Paid is static, so it is reset in finally even when the assert throws, which
                    // keeps it from reaching other tests.
                    FakeStore.Paid = false;
                }
            }
        }

        [Fact]
        public void ASecondStartOfAClaimedSeasonClaimsNothingAndTheGameGoesOn()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                var boat = Object.FindObjectOfType<UiBoatMenuController>();
                Assert.True(GameRun.Tap(boat, "_LeaguesButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "FakeResultButton"));
                Assert.True(GameRun.Tap(Object.FindObjectOfType<UiLeagueResultMenu>(), "_startRouletteButton"));
                // The 120 steps let the roulette run before its close button is tapped.
                GameRun.Steps(120);
                Assert.True(GameRun.Tap(Object.FindObjectOfType<UiLeagueResultMenu>(), "_roulette._closeButton"));
                var soft = GameRun.Money(MoneyType.Soft);

                Assert.True(GameRun.Tap(boat, "_LeaguesButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "FakeResultButton"));
                var log = GameRun.Logged(() => GameRun.Tap(Object.FindObjectOfType<UiLeagueResultMenu>(), "_startRouletteButton"));

                Assert.DoesNotContain("Exception", log);
                Assert.Equal(soft, GameRun.Money(MoneyType.Soft));
                // The tap still succeeds, so the boat menu keeps working after the empty second
                // claim.
                Assert.True(GameRun.Tap(boat, "_missionsButton"));
            }
        }
    }
}
