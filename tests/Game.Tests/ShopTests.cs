/*
 * Drives the premium shop end to end through the GameRun harness: each test starts a fresh run,
 * reaches the shop from the main menu or the boat menu, taps UI elements by field path and asserts
 * on the rendered text, the player's balances and the shared-logic module state. Gold prices go
 * through a confirmation box, with _buttonA confirming and _buttonB declining. Store prices go
 * through FakeStore, where Paid switches between a declined payment and a paid one whose receipt
 * check fails. Shared static state (FakeStore.Paid and GameStatistics.OnEvent subscribers) is
 * reset in finally blocks, so a failing assertion cannot leak it into later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraviBex.PremiumShop;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using S;
using Submarines;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// An expression-bodied property, so each read resolves from ContainerHolder.Container as
        /// it is at that moment, including after the run restarts.
        /// </summary>
        private static SubmarinesModule Submarines => ContainerHolder.Container.Resolve<SubmarinesModule>();

        /// <summary>
        /// Fails the test unless tapping the main menu's shop button leaves the shop menu on top,
        /// and returns that menu typed.
        /// </summary>
        private static UiPremiumShopMenu OpenShop(GameRun run)
        {
            var main = run.StartToMainMenu();
            Assert.True(GameRun.Tap(main, "_shopButton"));
            return Assert.IsType<UiPremiumShopMenu>(GameRun.Top);
        }

        /// <summary>
        /// Reads the shop's private card list as it is at the call; tests read it again after each
        /// tab switch rather than reusing an earlier result.
        /// </summary>
        private static List<UiPremiumShopItem> Cards(UiPremiumShop shop)
        {
            return GameRun.Field<List<UiPremiumShopItem>>(shop, "_cards");
        }

        /// <summary>
        /// Caption of whatever screen is on top, which after a refused purchase is the message box.
        /// </summary>
        private static string Caption() => GameRun.Field<TextMeshProUGUI>(GameRun.Top, "_captionTMP").text;

        /// <summary>
        /// What the game prints while the action runs, and the analytics events it sends.
        /// </summary>
        private static string Logged(Action action, List<string> events)
        {
            // Keeps only the event name and drops the argument dictionary; names pile up in the
            // caller's list across calls until the caller clears it.
            Action<string, Dictionary<string, string>> record = (name, args) => events.Add(name);
            // Subscribed only for the duration of the action, and removed in finally so a throwing
            // action cannot leave this handler on the static event.
            GameStatistics.OnEvent += record;
            try
            {
                return GameRun.Logged(action);
            }
            finally
            {
                GameStatistics.OnEvent -= record;
            }
        }

        [Fact]
        public void TheShopOpensOnPremiumWithATabForEachKindOnSale()
        {
            using (var run = new GameRun())
            {
                var shop = OpenShop(run);
                var main = Object.FindObjectOfType<UiMainScreenController>();

                var tabs = GameRun.Field<List<Button>>(shop, "_tabButtons");
                // Tab order matters to every test here: the index in a "_tabButtons.N" path
                // follows this list, so 1 is SoftMoney, 2 HardMoney, 3 Keys, 4 Materials and 5
                // Boats.
                Assert.Equal(new[] { "PremiumSub", "SoftMoney", "HardMoney", "Keys", "Materials", "Boats" }, tabs.Select(t => t.name));
                // The shop opens on the first tab, so the first card is the premium item.
                Assert.Equal("Premium 7 days", GameRun.Text(Cards(shop)[0], "_nameTM"));
                Assert.Equal(new Vector3(1.2f, 1.2f, 1), GameRun.Field<RectTransform>(main, "_premiumButton").localScale);

                Assert.True(GameRun.Tap(shop, "_tabButtons.1"));
                var soft = Cards(shop);
                // One discount label per soft-money card, and only the middle card carries the
                // best-buy badge even though two share -30%.
                Assert.Equal(new[] { "-10%", "-30%", "-30%" }, soft.Select(c => GameRun.Text(c, "_discountText")));
                Assert.Equal(new[] { false, true, false }, soft.Select(c => GameRun.Field<Image>(c, "_bestBuyImage").gameObject.activeSelf));
                Assert.True(GameRun.Tap(shop, "_tabButtons.3"));
                Assert.Equal("Get 10 keys", GameRun.Text(Cards(shop)[0], "_descriptionTM"));
                Assert.True(GameRun.Tap(shop, "_tabButtons.4"));
                Assert.Equal("15 blueprints", GameRun.Text(Cards(shop)[0], "_descriptionTM"));
            }
        }

        [Fact]
        public void ACardBoughtForGoldAsksFirstAndPaysOnOk()
        {
            using (var run = new GameRun())
            {
                var shop = OpenShop(run);
                Assert.True(GameRun.Tap(shop, "_tabButtons.1"));
                var events = new List<string>();

                // The first tap sends only the click event and opens a confirmation box instead of
                // charging.
                Logged(() => GameRun.Tap(shop, "_cards.0._buyButton"), events);
                Assert.Equal(new[] { "ON_SHOP_ITEM_CLICK" }, events);
                Assert.Equal("Buy 1000 silver for 300 gold?", GameRun.Field<TextMeshProUGUI>(GameRun.Top, "_descriptionTMP").text);
                // Declining leaves hard money at the starting 500 that every test in this class
                // relies on.
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonB"));
                Assert.Equal(500, GameRun.Money(MoneyType.Hard));

                Assert.True(GameRun.Tap(shop, "_cards.0._buyButton"));
                // Confirming charges the price: 500 - 300 = 200 gold, and soft money goes from the
                // starting 1000 to 2000.
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));
                Assert.Equal(200, GameRun.Money(MoneyType.Hard));
                Assert.Equal(2000, GameRun.Money(MoneyType.Soft));

                // The second card costs more than the 200 gold left, so a "Not enough money" box
                // appears and nothing is charged.
                Assert.True(GameRun.Tap(shop, "_cards.1._buyButton"));
                Assert.Equal("Not enough money", Caption());
                Assert.Equal(200, GameRun.Money(MoneyType.Hard));
            }
        }

        [Fact]
        public void PremiumBoughtShowsItsFactorsAndLeadsBackToTheShop()
        {
            using (var run = new GameRun())
            {
                var shop = OpenShop(run);
                var panel = Object.FindObjectOfType<UiPlayerPanel>();
                // Before buying, the player panel offers premium and hides its details.
                Assert.False(GameRun.At(panel, "_premiumDetails").activeSelf);
                Assert.True(GameRun.At(panel, "_getPremium").activeSelf);

                Assert.True(GameRun.Tap(shop, "_cards.0._buyButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));
                // The premium card costs 100 gold here: 500 becomes 400.
                Assert.Equal(400, GameRun.Money(MoneyType.Hard));
                Assert.Equal("Premium is on", Caption());
                Assert.True(GameRun.At(panel, "_premiumDetails").activeSelf);
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));

                Assert.True(GameRun.Tap(panel, "_premiumDetails"));
                var details = Assert.IsType<UiPremiumDescriptionScreen>(GameRun.Top);
                // Multipliers and remaining days exactly as the details screen renders them.
                Assert.Equal(new[] { "X2", "X2", "X1.2", "6" }, new[] { "_expValue", "_moneyValue", "_ptsValue", "_daysValue" }.Select(n => GameRun.Text(details, n)));
                // Invoked through onClick rather than Tap, and the dialog closes over frames: it
                // is still on top after 3 steps and gone after 5 more.
                GameRun.At(details, "_okButton").GetComponent<Button>().onClick.Invoke();
                GameRun.Steps(3);
                Assert.NotNull(GameRun.Gui.TopDialog);
                GameRun.Steps(5);
                Assert.Null(GameRun.Gui.TopDialog);

                Assert.True(GameRun.Tap(panel, "_premiumDetails"));
                // The details screen's buy button leads back to the same shop instance, still on
                // the premium tab.
                Assert.True(GameRun.Tap(GameRun.Top, "_buyButton"));
                Assert.Same(shop, GameRun.Top);
                Assert.Equal("Premium 7 days", GameRun.Text(Cards(shop)[0], "_nameTM"));
            }
        }

        [Fact]
        public void ABoatCardShowsItsFiguresAndBuysIntoTheNextSlotWhileOneIsLeft()
        {
            using (var run = new GameRun())
            {
                var shop = OpenShop(run);
                Assert.True(GameRun.Tap(shop, "_tabButtons.5"));
                var card = Cards(shop)[0];
                // Health and speed are shown as formatted strings, speed with two decimals.
                Assert.Equal("1200", GameRun.Text(card, "_healthText"));
                Assert.Equal("12.35", GameRun.Text(card, "_speedText"));
                Assert.Equal("Tench", GameRun.Text(card, "_nameTM"));

                Assert.True(GameRun.Tap(card, "_buyButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));

                // The boat costs 400 gold: 500 - 400 = 100.
                Assert.Equal(100, GameRun.Money(MoneyType.Hard));
                // The boat goes into slot 1, the first free one after the starting slot 0, and
                // becomes the active boat.
                Assert.Equal("west_t3", Submarines.GetSubmarine(1).ItemId);
                Assert.Equal(1, Submarines.ActiveSubmarineIndex);
                // After going back through start to the main menu the boat is still in slot 1.
                run.StartToMainMenu();
                Assert.Equal("west_t3", Submarines.GetSubmarine(1).ItemId);
            }
        }

        [Fact]
        public void WithEverySlotFullAndNoneLeftABoatIsNotSoldAndAGivenOneTakesNoSlot()
        {
            using (var run = new GameRun())
            {
                var shop = OpenShop(run);
                // Soft money and level 5 are set, then slots 1 to 3 are bought and each equipped
                // with east_t01, so all four slots (0 to 3) hold a boat, as SlotsCount of 4 below
                // confirms.
                ContainerHolder.Container.Resolve<MoneyModule>().Add(MoneyType.Soft, 2000);
                SharedLogicCommand.ExperienceModule.SetLevel(5);
                for (var slot = 1; slot < 4; slot++)
                {
                    SharedLogicCommand.SubmarinesModule.BuyNextSlot();
                    SharedLogicCommand.SubmarinesModule.BuyAndEquipSubmarine("east_t01", slot);
                }
                Assert.True(GameRun.Tap(shop, "_tabButtons.5"));

                Assert.True(GameRun.Tap(shop, "_cards.0._buyButton"));

                // With every slot full, the shop refuses the boat before any charge.
                Assert.Equal("All slots are taken", Caption());
                // Buying the boat item straight through shared logic is refused as well, leaving
                // gold at 500.
                SharedLogicCommand.SubmarinePremiumShopModule.BuyPremiumItemForHard("boat_west_t3");
                Assert.Equal(500, GameRun.Money(MoneyType.Hard));
                // Adding a boat with every slot full puts it in the collection but in no slot, and
                // the slot count stays 4.
                Submarines.AddSubmarine("west_t3");
                Assert.Equal(4, Submarines.SlotsCount);
                Assert.False(Submarines.IsInSlot(Submarines.GetAllSubmarines().Last().SerialId));
            }
        }

        [Fact]
        public void StoreItemsGoToTheStoreAndAreNeverClaimedWithoutASignedReceipt()
        {
            using (var run = new GameRun())
            {
                // The price set on the fake store is what the card shows, as "4.99".
                FakeStore.SetPrice("hard_500", 4.99m);
                var shop = OpenShop(run);
                Assert.True(GameRun.Tap(shop, "_tabButtons.2"));
                Assert.Equal("4.99", GameRun.Text(Cards(shop)[0], "_priceTM"));
                var events = new List<string>();

                // With Paid off the store declines, and the failure is printed with the product id
                // and reason.
                var log = Logged(() => GameRun.Tap(shop, "_cards.0._buyButton"), events);
                Assert.Contains("Purchase failed: hard_500, PaymentDeclined", log);

                // Paid makes the payment succeed, but the receipt check then fails; the flag is
                // reset in finally whatever the tap does.
                FakeStore.Paid = true;
                try
                {
                    log = Logged(() => GameRun.Tap(shop, "_cards.0._buyButton"), events);
                }
                finally
                {
                    FakeStore.Paid = false;
                }
                Assert.Contains("Receipt check failed: hard_500", log);
                // A failed receipt grants nothing and sends neither purchase analytics event.
                Assert.Equal(500, GameRun.Money(MoneyType.Hard));
                Assert.DoesNotContain("VALIDATED_IN_APP_PURCHASE", events);
                Assert.DoesNotContain("ON_IN_APP_PURCHASE", events);
            }
        }

        [Fact]
        public void AnUnlockedOfferShowsOnTheBoatMenuAndInTheSpecialTab()
        {
            using (var run = new GameRun())
            {
                FakeStore.SetPrice("offer_pack", 4.00m);
                run.StartToMainMenu();
                // The offer type has to be unlocked before UpdateOffers creates an offer; two
                // frames let the boat menu build its element.
                SharedLogicCommand.SubmarineSpecialOffersModule.UnlockOfferType("SaleOff");
                SharedLogicCommand.SubmarineSpecialOffersModule.UpdateOffers();
                GameRun.Steps(2);

                var panel = GameRun.Field<UiSpecialOfferBasePanel>(Object.FindObjectOfType<UiBoatMenuController>(), "_specialOfferPanel");
                var element = Assert.IsType<UiSpecialOfferElementPack>(GameRun.Field<Transform>(panel, "_offerContainer").GetComponentInChildren<UiSpecialOfferElementBase>());
                // The old price shown beside the store price of 4.00.
                Assert.Equal("5.00", GameRun.Text(element, "_infoOldPrice"));
                Assert.Equal("4.00", GameRun.Text(element, "_infoNewPrice"));
                // A two-hour offer shows just under 01:59:59; StartsWith allows for seconds that
                // pass during the test.
                Assert.StartsWith("01:59:5", GameRun.Text(element, "_timeText"));

                // The panel's shop button opens the shop on a tab holding only this offer's card.
                Assert.True(GameRun.Tap(panel, "_buttonShop"));
                var shop = Assert.IsType<UiPremiumShopMenu>(GameRun.Top);
                var card = Cards(shop).Single();
                // The description lists each reward on its own line, ending in a newline.
                Assert.Equal("500 gold\n10 blueprints, tier 3\n", GameRun.Text(card, "_descriptionTM"));

                var events = new List<string>();
                var log = Logged(() => GameRun.Tap(card, "_buyButton"), events);
                Assert.Contains("Purchase failed: offer_pack", log);
                FakeStore.Paid = true;
                try
                {
                    log = Logged(() => GameRun.Tap(card, "_buyButton"), events);
                }
                finally
                {
                    FakeStore.Paid = false;
                }
                Assert.Contains("Receipt check failed: offer_pack", log);
                // A failed store purchase leaves the offer available and the shop on top.
                Assert.Single(ContainerHolder.Container.Resolve<SubmarineSpecialOffersModule>().GetAvailableOffers());
                Assert.Same(shop, GameRun.Top);
            }
        }

        [Fact]
        public void BuyingForGoldIsRefusedWithoutAPriceOrTheMoney()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();

                // None of these calls changes a balance: hard_500 is sold through the store,
                // "unknown" has no definition, and soft_5000 is refused too; hard stays 500 and
                // soft stays 1000.
                SharedLogicCommand.SubmarinePremiumShopModule.BuyPremiumItemForHard("hard_500");
                SharedLogicCommand.SubmarinePremiumShopModule.BuyPremiumItemForHard("unknown");
                SharedLogicCommand.SubmarinePremiumShopModule.BuyPremiumItemForHard("soft_5000");
                Assert.Equal(500, GameRun.Money(MoneyType.Hard));
                Assert.Equal(1000, GameRun.Money(MoneyType.Soft));
            }
        }

        [Fact]
        public void AnItemTwoOffersNameShowsTwice()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var definitions = ContainerHolder.Container.Resolve<Definitions>();
                // A second offer for the same premium item, added to both the list and the lookup
                // dictionary so it is unlocked and resolvable like the built-in one.
                var twin = new OfferDef { Id = "sale_pack_twin", PremiumItemId = "offer_pack", OfferType = OfferType.SaleOff, Hours = 26 };
                definitions.OfferDefs.Add(twin);
                definitions.OfferDefDict[twin.Id] = twin;
                SharedLogicCommand.SubmarineSpecialOffersModule.UnlockOfferType("SaleOff");
                SharedLogicCommand.SubmarineSpecialOffersModule.UpdateOffers();

                // The shop is shown directly rather than through the main menu, and given two
                // frames before the tab is chosen.
                var shop = GameRun.Gui.Show<UiPremiumShopMenu>();
                GameRun.Steps(2);
                shop.SelectTab("Special");

                // One card per offer, so the shared item appears twice.
                Assert.Equal(2, Cards(shop).Count);
            }
        }

        [Fact]
        public void AnOfferElementShownBeforeTheStoreIsReadyIsPricedWhenItIs()
        {
            using (var run = new GameRun())
            {
                FakeStore.SetPrice("offer_pack", 4.00m);
                run.StartToMainMenu();
                var purchaser = ContainerHolder.Container.Resolve<Purchaser>();
                // The store controller is kept and the field nulled, so the offer element is built
                // as if the store were not yet initialised.
                var controller = GameRun.Field<IStoreController>(purchaser, "_controller");
                GameRun.Set(purchaser, "_controller", null);
                SharedLogicCommand.SubmarineSpecialOffersModule.UnlockOfferType("SaleOff");
                SharedLogicCommand.SubmarineSpecialOffersModule.UpdateOffers();
                GameRun.Steps(2);
                var panel = GameRun.Field<UiSpecialOfferBasePanel>(Object.FindObjectOfType<UiBoatMenuController>(), "_specialOfferPanel");
                var element = GameRun.Field<Transform>(panel, "_offerContainer").GetComponentInChildren<UiSpecialOfferElementBase>();
                // Without a controller the new price is left empty.
                Assert.Equal("", GameRun.Text(element, "_infoNewPrice"));

                // Handing the controller back through the initialised callback fills in the price
                // on the element already on screen.
                purchaser.OnInitialized(controller, null);

                Assert.Equal("4.00", GameRun.Text(element, "_infoNewPrice"));
            }
        }

        [Fact]
        public void TheOfferPanelPicksTheElementByTypeAndReplacesTheOldOne()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var definitions = ContainerHolder.Container.Resolve<Definitions>();
                // Added only to the dictionary, which is enough for SetView to find it by id.
                var fast = new OfferDef { Id = "fast_pack", Name = "sale_pack_name", PremiumItemId = "offer_pack", OfferType = OfferType.FastOffer, Hours = 2 };
                definitions.OfferDefDict[fast.Id] = fast;
                var panel = GameRun.Field<UiSpecialOfferBasePanel>(Object.FindObjectOfType<UiBoatMenuController>(), "_specialOfferPanel");
                var container = GameRun.Field<Transform>(panel, "_offerContainer");

                panel.SetView(new SpecialOfferState { OfferId = "sale_pack", StartTime = DateTime.UtcNow });
                GameRun.Steps(1);
                // A SaleOff offer gets the pack element.
                Assert.IsType<UiSpecialOfferElementPack>(container.GetComponentInChildren<UiSpecialOfferElementBase>(true));
                panel.SetView(new SpecialOfferState { OfferId = "fast_pack", StartTime = DateTime.UtcNow });
                GameRun.Steps(1);

                // Switching offers leaves exactly one element, counting inactive ones too, so the
                // old one is replaced; a FastOffer gets the default prefab's type.
                var element = Assert.Single(container.GetComponentsInChildren<UiSpecialOfferElementBase>(true));
                Assert.Equal(GameRun.Field<UiSpecialOfferElementBase>(panel, "_defaultPrefub").GetType(), element.GetType());
            }
        }
    }
}
