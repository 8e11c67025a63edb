/*
 * Drives the boat screens end to end through a GameRun and checks the visible UI against the
 * game's modules. Each test opens a run in a using block, reaches the main menu, taps named
 * controls by path, and reads private fields and texts through GameRun helpers. It then asserts on
 * the soft balance and the SubmarinesModule slots. GameRun.Top is always the topmost screen, so
 * each tap's result is read from it right after the tap. The helpers build on each other:
 * OpenSlots opens the slot list, OpenTreeForNewSlot buys slot 1 and opens the tree, and BuyWestT2
 * then buys west_t2 into that slot. They need StartToMainMenu first, because Boats finds its
 * controller in the loaded scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
    public class BoatTests
    {
        /// <summary>
        /// Looked up in the scene on each access, so it finds nothing before the main menu has
        /// loaded.
        /// </summary>
        private static UiBoatMenuController Boats => Object.FindObjectOfType<UiBoatMenuController>();

        /// <summary>
        /// Resolved from the shared container on each access, so every read sees the current slots
        /// and active index.
        /// </summary>
        private static SubmarinesModule Submarines => ContainerHolder.Container.Resolve<SubmarinesModule>();

        /// <summary>
        /// Read afresh on each access, so a value kept in a local, as in the daily-bonus test, can
        /// be compared with a later balance.
        /// </summary>
        private static int Soft => ContainerHolder.Container.Resolve<MoneyModule>().GetAmount(MoneyType.Soft);

        private static UiSelectBoatMenuController OpenSlots()
        {
            // The slot list is reached from the boat menu's all-boats button and must come up as
            // the top screen.
            Assert.True(GameRun.Tap(Boats, "_allBoatsBtn"));
            return Assert.IsType<UiSelectBoatMenuController>(GameRun.Top);
        }

        private static List<UiSlotItem> Slots(UiSelectBoatMenuController menu)
        {
            // Slot items are read from the private list in screen order, so index 1 is the second
            // slot.
            return GameRun.Field<List<UiSlotItem>>(menu, "_slots");
        }

        /// <summary>
        /// Buys slot 1 and opens the tree for it.
        /// </summary>
        private static UiSubmarineTreeMenuController OpenTreeForNewSlot(GameRun run)
        {
            run.StartToMainMenu();
            var menu = OpenSlots();
            // The first tap buys the offered slot, taking it from BuySlot to Empty; the second tap
            // on the now empty slot opens the tree for it.
            Assert.True(GameRun.Tap(menu, "_slots.1"));
            Assert.True(GameRun.Tap(menu, "_slots.1"));
            return Assert.IsType<UiSubmarineTreeMenuController>(GameRun.Top);
        }

        private static void BuyWestT2(GameRun run)
        {
            // Leaves west_t2 in slot 1 as the active boat, with the boat menu back on top, as the
            // tree purchase test checks.
            var tree = OpenTreeForNewSlot(run);
            Assert.True(GameRun.Tap(tree, "west_t2"));
            // The buy screen opened by the tree tap is the top screen at this point.
            Assert.True(GameRun.Tap(GameRun.Top, "_buyButton"));
        }

        [Fact]
        public void TheSlotsShowTheBoatAndBuyTheNextSlot()
        {
            // Disposing the run at the end of the block keeps one test's scene and modules from
            // reaching the next.
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var panel = Object.FindObjectOfType<UiBoatInfoPanel>();
                Assert.Equal("Gato", GameRun.Text(panel, "_boatName"));
                Assert.Equal("1", GameRun.Text(panel, "_boatLevel"));
                Assert.Equal("<sprite index=3>Attack", GameRun.Text(panel, "_boatTypeText"));
                // With a single loaded slot there is nowhere to step, so both arrows stay hidden.
                Assert.False(GameRun.At(panel, "_leftButton").activeSelf);
                Assert.False(GameRun.At(panel, "_rightButton").activeSelf);

                var menu = OpenSlots();
                var slots = Slots(menu);
                Assert.Equal("Gato", GameRun.Text(slots[0], "_boatTitleText"));
                Assert.Equal("1", GameRun.Text(slots[0], "_LvlText"));
                Assert.Equal("+0%", GameRun.Text(slots[0], "_fatigueText"));
                Assert.False(GameRun.At(menu, "_saleButton").activeSelf);
                Assert.Equal(UiSlotItem.State.BuySlot, slots[1].CurrentState);
                // Only the active placeholders are counted. The second of them shows the level
                // that unlocks it.
                var placeholders = GameRun.Field<List<UiSlotEmpty>>(menu, "_slotsEmpty").Where(s => s.gameObject.activeSelf).ToList();
                Assert.Equal(6, placeholders.Count);
                Assert.Equal("5", GameRun.Text(placeholders[1], "_lvlLockText"));
                Assert.True(GameRun.At(menu, "_newBoatsAttention").activeSelf);

                // Tapping a BuySlot item buys it at once, with no confirmation. The next slot then
                // becomes the one offered.
                Assert.True(GameRun.Tap(menu, "_slots.1"));

                Assert.Equal(900, Soft);
                Assert.Equal(UiSlotItem.State.Empty, slots[1].CurrentState);
                Assert.Equal(UiSlotItem.State.BuySlot, slots[2].CurrentState);
            }
        }

        [Fact]
        public void TheLockedSlotIsSoldOnlyFromItsLevel()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var menu = OpenSlots();
                Assert.True(GameRun.Tap(menu, "_slots.1"));
                Assert.True(GameRun.Tap(menu, "_slots.2"));
                // Two bought slots make three in all. The fourth item, index 3, is level-locked,
                // and its text shows the unlocking level.
                Assert.Equal("5", GameRun.Text(Slots(menu)[3], "_unlocksOnLevelText"));

                // Below that level the tap changes nothing: the balance stays 800 and the slot
                // count stays 3.
                Assert.True(GameRun.Tap(menu, "_slots.3"));
                Assert.Equal(800, Soft);
                Assert.Equal(3, Submarines.SlotsCount);

                // Slots 1 and 2 are filled so that no empty slot is left for the next purchase.
                SharedLogicCommand.SubmarinesModule.BuyAndEquipSubmarine("east_t01", 1);
                SharedLogicCommand.SubmarinesModule.BuyAndEquipSubmarine("east_t01", 2);
                ContainerHolder.Container.Resolve<MoneyModule>().Add(MoneyType.Soft, 300);
                Assert.True(GameRun.Tap(Boats, "_treeButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "west_t2"));
                var buy = GameRun.Top;
                Assert.True(GameRun.Tap(buy, "_buyButton"));
                // With every slot loaded, the buy button brings up a message box instead of
                // buying.
                Assert.Equal("No empty slot", GameRun.Field<TextMeshProUGUI>(GameRun.Top, "_captionTMP").text);
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));
                Assert.Equal(500, Soft);
                // Confirming with the A button spends money, but the locked slot is still not
                // added while the level is below 5.
                Assert.Equal(3, Submarines.SlotsCount);

                // Once level 5 is reached, the same buy screen, still held in buy, completes the
                // purchase. The boat lands in slot 3.
                SharedLogicCommand.ExperienceModule.SetLevel(5);
                Assert.True(GameRun.Tap(buy, "_buyButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));

                Assert.Equal(0, Soft);
                Assert.Equal("west_t2", Submarines.GetSubmarine(3).ItemId);
            }
        }

        [Fact]
        public void ASlotDearerThanTheBalanceAsksForMoney()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // Adds the difference to the current balance, which may be negative, so the
                // balance becomes exactly 50.
                ContainerHolder.Container.Resolve<MoneyModule>().Add(MoneyType.Soft, 50 - Soft);
                var menu = OpenSlots();

                Assert.True(GameRun.Tap(menu, "_slots.1"));

                var box = Assert.IsType<MessageBoxView>(GameRun.Top);
                Assert.Equal("Not enough money", GameRun.Field<TextMeshProUGUI>(box, "_captionTMP").text);
                // The refused purchase leaves the single starting slot untouched.
                Assert.Equal(1, Submarines.SlotsCount);
            }
        }

        [Fact]
        public void ABoatIsBoughtFromTheTreeIntoTheNewSlot()
        {
            using (var run = new GameRun())
            {
                var tree = OpenTreeForNewSlot(run);
                // Reads the store state of a tree item found by its id path.
                SubmarineStoreState State(string id) => GameRun.At(tree, id).GetComponent<UiSubmarineItem>().State;
                Assert.Equal(SubmarineStoreState.AlreadyHas, State("west_t01"));
                // The item's size and its title's vertical offsets are checked alongside its
                // state.
                Assert.Equal(new Vector2(320, 160), ((RectTransform)GameRun.At(tree, "west_t01").transform).sizeDelta);
                var title = (RectTransform)GameRun.At(tree, "west_t01._titleText").transform;
                Assert.Equal(new Vector2(-50, 50), new Vector2(title.offsetMin.y, title.offsetMax.y));
                Assert.Equal(SubmarineStoreState.Unlocked, State("west_t2"));
                Assert.Equal(SubmarineStoreState.Unlocked, State("east_t01"));
                Assert.Equal(SubmarineStoreState.Locked, State("west_t3"));
                Assert.Equal(SubmarineStoreState.Premium, State("west_prem"));
                var locker = GameRun.At(tree, "locker_west_t2").GetComponent<UiTreeLockerItem>();
                // An owned locker shows its has-colour. The field is read as object so that its
                // type need not be named here.
                Assert.Equal(GameRun.Field<object>(locker, "_hasColor"), GameRun.Field<List<Image>>(locker, "_lockersImage")[0].color);

                Assert.True(GameRun.Tap(tree, "west_t2"));
                var buy = Assert.IsType<UiBuySubmarineMenuController>(GameRun.Top);
                Assert.Equal("<sprite index=5>Heavy", GameRun.Text(buy, "_boatTypeText"));
                Assert.Equal("Takes 25% less damage for 10 seconds.", GameRun.Text(buy, "_ultDesc"));
                // The preview shows exactly one ship, named after the boat opened on the buy
                // screen.
                Assert.Equal("west_t2", Object.FindObjectOfType<SubmarineCustomizationBehaviour>().GetComponentsInChildren<ShipBase>().Single().name);

                Assert.True(GameRun.Tap(buy, "_buyButton"));

                // The balance goes from 900 after the slot to 600, so west_t2 costs 300, the price
                // the sale test halves.
                Assert.Equal(600, Soft);
                Assert.Equal("west_t2", Submarines.GetSubmarine(1).ItemId);
                // The new boat becomes active. Passing true to FindObjectsOfType also counts
                // inactive objects, so the tree must be gone, not just hidden.
                Assert.Equal(1, Submarines.ActiveSubmarineIndex);
                Assert.IsType<UiBoatMenuController>(GameRun.Top);
                Assert.Empty(Object.FindObjectsOfType<UiSubmarineTreeMenuController>(true));
                var panel = Object.FindObjectOfType<UiBoatInfoPanel>();
                // With the active boat in slot 1 there is a loaded slot to its left and none to
                // its right.
                Assert.True(GameRun.At(panel, "_leftButton").activeSelf);
                Assert.False(GameRun.At(panel, "_rightButton").activeSelf);
            }
        }

        [Fact]
        public void ALockedBoatNamesItsRequirementAndIsNotBought()
        {
            using (var run = new GameRun())
            {
                var tree = OpenTreeForNewSlot(run);

                Assert.True(GameRun.Tap(tree, "west_t3"));
                var buy = GameRun.Top;
                Assert.Equal("Balao", GameRun.Text(buy, "_requirementsText"));
                Assert.Equal("3", GameRun.Text(buy, "_requirementsLvlInfo"));
                // Buying a locked boat leaves the same buy screen on top, with no charge and the
                // slot still empty.
                Assert.True(GameRun.Tap(buy, "_buyButton"));

                Assert.Same(buy, GameRun.Top);
                Assert.Equal(900, Soft);
                Assert.True(Submarines.SlotIsEmpty(1));
            }
        }

        [Fact]
        public void APremiumBoatGoesToTheStoreAndIsNotGivenWithoutASignedReceipt()
        {
            using (var run = new GameRun())
            {
                var tree = OpenTreeForNewSlot(run);
                Assert.True(GameRun.Tap(tree, "west_prem"));
                // Logged captures what is logged while the action runs, so store failures can be
                // matched as text.
                var log = GameRun.Logged(() => Assert.True(GameRun.Tap(GameRun.Top, "_buyButton")));
                Assert.Contains("Purchase failed: sub_prem, PaymentDeclined", log);

                // FakeStore.Paid is static, so the finally resets it even if the tap fails,
                // keeping later tests unpaid.
                FakeStore.Paid = true;
                try
                {
                    log = GameRun.Logged(() => Assert.True(GameRun.Tap(GameRun.Top, "_buyButton")));
                }
                finally
                {
                    FakeStore.Paid = false;
                }

                Assert.Contains("Receipt check failed: sub_prem", log);
                Assert.False(Submarines.HasSubmarine("west_prem"));
                // Two slots are the starting one and slot 1 bought on the way to the tree. That
                // slot stays empty after the failed receipt check.
                Assert.Equal(2, Submarines.SlotsCount);
                Assert.True(Submarines.SlotIsEmpty(1));
            }
        }

        [Fact]
        public void ClosingTheBuyScreenBringsBackTheActiveBoat()
        {
            using (var run = new GameRun())
            {
                var tree = OpenTreeForNewSlot(run);
                Assert.True(GameRun.Tap(tree, "west_t2"));
                var preview = Object.FindObjectOfType<SubmarineCustomizationBehaviour>();

                Input.Press(KeyCode.Escape);
                // The frames after the key press let the close take effect before anything is
                // checked.
                GameRun.Steps(5);

                Assert.Empty(Object.FindObjectsOfType<UiBuySubmarineMenuController>(true));
                Assert.Equal("west_t01", preview.GetComponentsInChildren<ShipBase>().Single().name);
                // The locale event's handlers are listed from its private delegate field.
                var localeHandlers = GameRun.Field<Action>(GameRun.Module<DraviBex.Localization.LocalizationData>(), "OnChangeLocale").GetInvocationList();
                // Unity's overloaded == makes a destroyed component equal null. This finds any
                // closed card that is still subscribed to locale changes.
                Assert.DoesNotContain(localeHandlers, d => d.Target is UiBoatInfoFull card && card == null);
            }
        }

        [Fact]
        public void TheBuyScreenShownAgainForAnotherBoatShowsThatBoatsPrice()
        {
            using (var run = new GameRun())
            {
                var tree = OpenTreeForNewSlot(run);
                Assert.True(GameRun.Tap(tree, "west_t2"));
                var buy = GameRun.Top;
                // Calls the tree's click handler directly, as a tap on that item would, while the
                // buy screen stays open.
                void Show(string id) => tree.OnClickSubmarineItem(GameRun.At(tree, id).GetComponent<UiSubmarineItem>());

                Show("west_prem");
                // Choosing another boat reuses the open buy screen rather than opening a second
                // one.
                Assert.Same(buy, GameRun.Top);
                Assert.True(GameRun.At(buy, "_priceText").activeSelf);
                Show("west_t2");
                // Coming back to the coin boat after the premium one, its price text must be
                // enabled again.
                Assert.True(GameRun.Field<TextMeshProUGUI>(GameRun.Field<UIPriceItem>(buy, "_priceItem"), "_priceText").enabled);
            }
        }

        [Fact]
        public void ALockerOfATagGroupColoursTheLinkToTheBoatsOfThatTag()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var definitions = ContainerHolder.Container.Resolve<Definitions>();
                // The tag is changed in the locker defs, in the boat def and in the tree prefab
                // loaded from Resources. This happens before the tree is opened, so the tree built
                // from that prefab links to the new group tag.
                definitions.LockerDefs.Single(l => l.Tag == "west_t2").Tag = "heavy_group";
                definitions.SubmarineDefDict["west_t2"].LockerTagId = "heavy_group";
                GameRun.Set(GameRun.At(Resources.Load("UiSubmarineTreeMenuController"), "locker_west_t2").GetComponent<UiTreeLockerItem>(), "_lockerId", "heavy_group");

                Assert.True(GameRun.Tap(Boats, "_treeButton"));

                var locker = GameRun.At(GameRun.Top, "locker_west_t2").GetComponent<UiTreeLockerItem>();
                // Through the group tag, the locker still takes the has-colour of the owned boat.
                Assert.Equal(GameRun.Field<object>(locker, "_hasColor"), GameRun.Field<List<Image>>(locker, "_lockersImage")[0].color);
            }
        }

        [Fact]
        public void TheArrowsStepThroughLoadedSlotsAndThePreviewFollows()
        {
            using (var run = new GameRun())
            {
                BuyWestT2(run);
                var panel = Object.FindObjectOfType<UiBoatInfoPanel>();

                // Stepping left from slot 1 selects slot 0.
                Assert.True(GameRun.Tap(panel, "_leftButton"));

                Assert.Equal(0, Submarines.ActiveSubmarineIndex);
                var preview = Object.FindObjectOfType<SubmarineCustomizationBehaviour>();
                var ships = preview.GetComponentsInChildren<ShipBase>(true);
                // Exactly one preview ship is active. It stands at the preview origin, and west_t2
                // is kept but inactive.
                var shown = Assert.Single(ships, s => s.gameObject.activeSelf);
                Assert.Equal("west_t01", shown.name);
                Assert.Equal(Vector3.zero, shown.transform.localPosition);
                var cached = Object.FindObjectsOfType<ShipBase>(true).Single(s => s.name == "west_t2");
                Assert.False(cached.gameObject.activeSelf);
                // At the first slot the left arrow does nothing, and Tap reports false.
                Assert.False(GameRun.Tap(panel, "_leftButton"));

                run.StartToMainMenu();
                // The choice of slot 0 survives a return to the main menu.
                Assert.Equal(0, Submarines.ActiveSubmarineIndex);
            }
        }

        [Fact]
        public void SellingTheSelectedBoatPaysHalfItsPrice()
        {
            using (var run = new GameRun())
            {
                BuyWestT2(run);
                var menu = OpenSlots();

                Assert.True(GameRun.Tap(menu, "_saleButton"));
                var box = GameRun.Top;
                // The sale offer names 150, half the 300 paid for west_t2.
                Assert.Contains("150", GameRun.Field<TextMeshProUGUI>(box, "_descriptionTMP").text);
                // The B button cancels, so the balance stays at 600.
                Assert.True(GameRun.Tap(box, "_buttonB"));
                Assert.Equal(600, Soft);

                Assert.True(GameRun.Tap(menu, "_saleButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));

                Assert.Equal(0, Submarines.ActiveSubmarineIndex);
                // Selling pays 150, making 750. The active boat falls back to slot 0, and the sale
                // button hides once slot 1 is empty.
                Assert.Equal(750, Soft);
                Assert.True(Submarines.SlotIsEmpty(1));
                Assert.False(GameRun.At(menu, "_saleButton").activeSelf);
            }
        }

        [Fact]
        public void TheHangarPanelsShowTheSaleTheUpgradeAndThePerkOnReturn()
        {
            using (var run = new GameRun())
            {
                BuyWestT2(run);
                var menu = OpenSlots();
                Assert.True(GameRun.Tap(menu, "_saleButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));
                Input.Press(KeyCode.Escape);
                GameRun.Steps(5);

                // After the sale only one loaded slot is left, so both arrows on the boat menu's
                // info panel are hidden again.
                Assert.False(GameRun.At(Boats, "_boatinfo._leftButton").activeSelf);
                Assert.False(GameRun.At(Boats, "_boatinfo._rightButton").activeSelf);

                Assert.True(GameRun.Tap(Boats, "_workshopButton"));
                var workshop = GameRun.Top;
                Assert.True(GameRun.Tap(workshop, "_tryUpgradeButton"));
                // The upgrade is tried and confirmed on the chance panel, and the first offered
                // perk is then picked.
                Assert.True(GameRun.Tap(workshop, "_chancePanel._okButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "_perksTransform.0"));
                Input.Press(KeyCode.Escape);
                GameRun.Steps(5);

                var panel = Object.FindObjectOfType<UiBoatInfoPanel>();
                // Back in the hangar, the panel shows the raised level and the chosen perk.
                Assert.Equal("2", GameRun.Text(panel, "_boatLevel"));
                Assert.Equal(new[] { "+15% health" }, panel.GetComponentsInChildren<UiPerkItem>().Select(p => GameRun.Text(p, "_descriptionText")));
                // Tapping a consumables slot opens the consumables menu on top.
                Assert.True(GameRun.Tap(Object.FindObjectOfType<UiConsumablesPanel>(), "_activeItems.2"));
                Assert.IsType<UiConsumableMenuController>(GameRun.Top);
            }
        }

        [Fact]
        public void TheMenuSlidesAwayAndTheTreeFiltersByFaction()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var boats = Boats;
                var boatInfo = (RectTransform)GameRun.At(boats, "_boatinfo").transform;

                Assert.True(GameRun.Tap(boats, "_hide"));
                // The hide button toggles the info panel's x position between -310 and 100. The
                // last argument is the decimal precision of the comparison.
                Assert.Equal(-310f, boatInfo.anchoredPosition.x, 2);
                Assert.True(GameRun.Tap(boats, "_hide"));
                Assert.Equal(100f, boatInfo.anchoredPosition.x, 2);

                Assert.True(GameRun.Tap(boats, "_treeButton"));
                var tree = Assert.IsType<UiSubmarineTreeMenuController>(GameRun.Top);
                // Opened from the tree button rather than from a slot, the tree holds slot index
                // -1.
                Assert.Equal(-1, (int)GameRun.Field<object>(tree, "_slotIndex"));

                var east = GameRun.At(tree, "toggle_east");
                east.GetComponent<Toggle>().isOn = true;
                east.SetActive(false);
                east.SetActive(true);
                var shown = tree.GetComponentsInChildren<UiSubmarineItem>().Where(i => i.GetComponent<Button>().interactable).Select(i => i.Def.Id);
                Assert.Equal(new[] { "east_t01" }, shown);

                Assert.True(GameRun.Tap(tree, "toggle_west"));
                // Tapping the west toggle still leaves only east_t01 interactable.
                Assert.Equal(new[] { "east_t01" }, shown);
            }
        }

        [Fact]
        public void TheStoreGroupsEachFactionsBoatsByTierAndTakesTaps()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var store = GameRun.Gui.Show<UiSubmarineStoreMenuController>();
                // Two frames let the store fill its tier groups before they are read.
                GameRun.Steps(2);

                var groups = GameRun.Field<List<UiTierGroupItem>>(store, "_tierContentList");
                Assert.Equal(4, groups.Count);
                // Counts all items, inactive ones included, less one.
                Assert.Equal(12, store.GetComponentsInChildren<UiSubmarineItem>(true).Length - 1);
                Assert.Equal("Base", GameRun.Field<Text>(groups[0], "_tierNumber").text);
                // Ids are sorted, so the check ignores layout order. Only active items are read,
                // so an empty tier gives an empty array.
                string[] Group(int i) => groups[i].GetComponentsInChildren<UiSubmarineItem>().Select(item => item.Def.Id).OrderBy(id => id).ToArray();
                Assert.Equal(new[] { "west_t01" }, Group(0));
                Assert.Equal(new[] { "west_prem", "west_t2" }, Group(2));
                Assert.Equal(new[] { "west_t3" }, Group(3));
                Assert.Equal(4, GameRun.Field<Dictionary<string, UiSubmarineItem>>(store, "_activeItems").Count);

                Assert.True(GameRun.Tap(store, "_fractionPanel._fractionButtonEast"));
                // The faction buttons swap which faction's boats the tier groups show, and the
                // west button brings the west set back.
                Assert.Equal(new[] { "east_t01" }, Group(0));
                Assert.Empty(Group(2));
                Assert.True(GameRun.Tap(store, "_fractionPanel._fractionButtonWest"));
                Assert.Equal(new[] { "west_prem", "west_t2" }, Group(2));

                // An empty path taps the store item itself, which opens the buy screen for
                // west_t2.
                Assert.True(GameRun.Tap(GameRun.Field<Dictionary<string, UiSubmarineItem>>(store, "_activeItems")["west_t2"], ""));
                Assert.Equal("Balao", GameRun.Text(Assert.IsType<UiBuySubmarineMenuController>(GameRun.Top), "_boatName"));
                Assert.Equal("west_t2", Object.FindObjectOfType<SubmarineCustomizationBehaviour>().GetComponentsInChildren<ShipBase>().Single().name);
            }
        }

        /// <summary>
        /// Plays a match from the main menu, closes its result screen and leaves the map screen.
        /// </summary>
        private static void PlayAMatch()
        {
            Assert.True(GameRun.Tap(Object.FindObjectOfType<UiMainScreenController>(), "_battleButton"));
            Assert.True(GameRun.Tap(GameRun.Top, "_playButton"));
            // Steps the game until the battle result screen exists.
            MatchTests.StepUntil(() => Object.FindObjectOfType<UiBattleResultMenu>() != null);
            Assert.True(GameRun.Tap(Object.FindObjectOfType<UiBattleResultMenu>(), "_rewardsPanel._closeButton"));
            Input.Press(KeyCode.Escape);
            // Sixty frames after leaving the map screen let the hangar return before the next
            // check.
            GameRun.Steps(60);
        }

        [Fact]
        public void TheBoatsFirstMatchOfTheDayPaysItsBonusOnceAndTurnsTheMarker()
        {
            using (var run = new GameRun())
            {
                run.ToHangar();
                // Each scene loaded after this instantiates the notification prefab, so it is
                // present once a match has loaded and returned.
                UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => Object.Instantiate(Resources.Load("SubmarineNotificationGui"));
                var panel = Object.FindObjectOfType<UiBoatInfoPanel>();
                // Before the boat's first match of the day the panel shows the not-yet-earned
                // marker.
                Assert.True(GameRun.At(panel, "_boatMainPanel._noImage").GetComponent<Image>().enabled);
                var soft = Soft;

                PlayAMatch();

                // The first match pays a bonus of 100 over the balance kept before it and switches
                // the marker to the earned image.
                Assert.Equal(soft + 100, Soft);
                Assert.False(GameRun.At(panel, "_boatMainPanel._noImage").GetComponent<Image>().enabled);
                Assert.True(GameRun.At(panel, "_boatMainPanel._hasImage").GetComponent<Image>().enabled);
                PlayAMatch();
                // A second match the same day adds nothing more, so the balance stays 100 above
                // the starting one.
                Assert.Equal(soft + 100, Soft);
            }
        }
    }
}
