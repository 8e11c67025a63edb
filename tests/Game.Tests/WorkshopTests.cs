/*
 * Plays the workshop, module slots and energy screens by tapping named UI fields, then checks both
 * the on-screen text and the shared-logic modules resolved from the container. OpenWorkshop brings
 * a run to the main menu and runs an optional setup against the modules. Only then does it tap the
 * workshop button, so the screen's first display already reflects the setup. The small helpers
 * resolve modules anew on each read, so they follow changes made between asserts. The expected
 * figures start from 1000 soft coins, 500 gold and 30 hull blueprints, with a first hull upgrade
 * costing 250 coins and 10 blueprints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class WorkshopTests
    {
        /// <summary>
        /// Reads the hull blueprint count under the key 1. The refund and blueprint commands in
        /// these tests use the same key.
        /// </summary>
        private static int HullBlueprints => ContainerHolder.Container.Resolve<BlueprintModule>().GetAmount(SubmarineBlueprintType.Hull, 1);

        private static int HullLevel => ContainerHolder.Container.Resolve<SubmarineUpgradesModule>().GetSubmarineUpgradeLevel(SubmarineBlueprintType.Hull, ContainerHolder.Container.Resolve<SubmarinesModule>().GetActiveSubmarine());

        private static UiWorkshopMenuController OpenWorkshop(GameRun run, Action beforeOpen = null)
        {
            run.StartToMainMenu();
            // Setup runs once the main menu is up but before the workshop opens, so balances or
            // levels it changes are already in place when the screen first reads them.
            beforeOpen?.Invoke();
            Assert.True(GameRun.Tap(Object.FindObjectOfType<UiBoatMenuController>(), "_workshopButton"));
            // IsType fails the test unless the workshop controller is on top, and returns it typed
            // for the caller.
            return Assert.IsType<UiWorkshopMenuController>(GameRun.Top);
        }

        [Fact]
        public void TheWorkshopShowsTheHullUpgradeAndItsCost()
        {
            using (var run = new GameRun())
            {
                var workshop = OpenWorkshop(run);

                // At the start the display shows hull level 0, a price of 250 coins and 10
                // blueprints, a +100 health gain and a 99% chance. Health reads as 1000 plus the
                // 100 the upgrade would add.
                Assert.Equal("0", GameRun.Text(workshop, "_upgradeLevelInfo"));
                var button = GameRun.Field<UiUpgradeButton>(workshop, "_upgradeButton");
                Assert.Equal("250", GameRun.Text(GameRun.Field<Component>(button, "_moneyPriceItem"), "_priceText"));
                Assert.Equal("10", GameRun.Text(workshop, "_blueprintPriceText"));
                Assert.Equal("+100", GameRun.Text(workshop, "_upgradeInfoText"));
                Assert.Equal("99%", GameRun.Text(workshop, "_сhanceInfoText"));
                Assert.Equal("1000 + 100", GameRun.Text(workshop, "_healthText"));
                // Blueprint items report counts in child order: 30 for the first kind and none for
                // the other two.
                Assert.Equal(new[] { "30", "0", "0" }, workshop.GetComponentsInChildren<UiBlueprintsItem>().Select(i => GameRun.Text(i, "_blueprintCount")));

                // Adding a blueprint raises the stake from 10 to 11, and the blueprint price label
                // follows.
                Assert.True(GameRun.Tap(workshop, "_addBlueprintButton"));
                Assert.Equal("11", GameRun.Text(workshop, "_blueprintPriceText"));
            }
        }

        [Fact]
        public void WithoutTheCoinsTheUpgradeButtonIsRedAndSendsNothing()
        {
            using (var run = new GameRun())
            {
                // Setting soft coins to 100 before opening leaves too little for the 250 upgrade,
                // so the price button is shown red.
                var workshop = OpenWorkshop(run, () => ContainerHolder.Container.Resolve<MoneyModule>().Add(MoneyType.Soft, 100 - GameRun.Money(MoneyType.Soft)));

                Assert.Equal(ButtonColor.Red, GameRun.Field<UIColorButton>(GameRun.Field<UiUpgradeButton>(workshop, "_upgradeButton"), "_button").ColorButton);
                // The tap is handled but spends nothing. Coins stay at 100, the hull stays at
                // level 0 and the chance panel never opens.
                Assert.True(GameRun.Tap(workshop, "_tryUpgradeButton"));

                Assert.Equal(100, GameRun.Money(MoneyType.Soft));
                Assert.Equal(0, HullLevel);
                Assert.False(GameRun.At(workshop, "_chancePanel").activeSelf);
            }
        }

        [Fact]
        public void ASuccessfulUpgradeRaisesTheBoatAndOffersPerks()
        {
            using (var run = new GameRun())
            {
                var workshop = OpenWorkshop(run);

                // At the shown 99% chance the test expects success: 1000 − 250 = 750 coins and 30
                // − 10 = 20 blueprints. The hull reaches level 1 and the boat itself goes from
                // level 1 to 2.
                Assert.True(GameRun.Tap(workshop, "_tryUpgradeButton"));

                Assert.Equal(750, GameRun.Money(MoneyType.Soft));
                Assert.Equal(20, HullBlueprints);
                Assert.Equal(1, HullLevel);
                Assert.Equal(2, ContainerHolder.Container.Resolve<SubmarinesModule>().GetActiveSubmarine().Level);
                var chance = GameRun.Field<UiUpgradeChancePanel>(workshop, "_chancePanel");
                Assert.True(chance.gameObject.activeSelf);
                Assert.Equal("Hull is upgraded to level 1. The submarine goes from level 1 to level 2.", GameRun.Text(chance, "_descriptionText"));
                // The price for the next hull level has doubled from 250 to 500 coins.
                Assert.Equal("500", GameRun.Text(GameRun.Field<Component>(GameRun.Field<UiUpgradeButton>(workshop, "_upgradeButton"), "_moneyPriceItem"), "_priceText"));

                // Confirming closes the chance panel and opens the perk choice. Its two offers are
                // read in child order.
                Assert.True(GameRun.Tap(workshop, "_chancePanel._okButton"));
                Assert.False(chance.gameObject.activeSelf);
                var perks = Assert.IsType<UiChoosePerkPanel>(GameRun.Top);
                Assert.Equal(new[] { "+15% health", "+10% speed" }, GameRun.Field<Transform>(perks, "_perksTransform").GetComponentsInChildren<UiPerkItem>().Select(p => GameRun.Text(p, "_descriptionText")));

                // Choosing the first offer, +15% health, closes the perk panel and stores
                // perk_armor on the active boat.
                Assert.True(GameRun.Tap(perks, "_perksTransform.0"));
                Assert.NotSame(perks, GameRun.Top);
                Assert.Equal(new[] { "perk_armor" }, ContainerHolder.Container.Resolve<SubmarinesModule>().GetActiveSubmarine().Perks);
            }
        }

        [Fact]
        public void AtTheTopLevelNoCostShowsAndNothingIsSent()
        {
            using (var run = new GameRun())
            {
                var workshop = OpenWorkshop(run, () =>
                {
                    SharedLogicCommand.SubmarineUpgradesModule.TryUpgrade(SubmarineBlueprintType.Hull, 0, 10);
                    ContainerHolder.Container.Resolve<MoneyModule>().Add(MoneyType.Soft, 10000);
                    ContainerHolder.Container.Resolve<RandomModule>();
                    // After the first upgrade to level 1, each round adds 30 hull blueprints and
                    // retries with all 30, using the 10000 extra coins. This stops at level 2 or
                    // after 50 rounds, and the assert below expects level 2 to have been reached.
                    for (var i = 0; i < 50 && HullLevel < 2; i++)
                    {
                        SharedLogicCommand.BlueprintModule.AddSubmarineHullBlueprints(1, 30, "test", "");
                        SharedLogicCommand.SubmarineUpgradesModule.TryUpgrade(SubmarineBlueprintType.Hull, 0, 30);
                    }
                });
                Assert.Equal(2, HullLevel);
                var soft = GameRun.Money(MoneyType.Soft);

                // At the top level the price button is hidden, the chance text reads Top level and
                // the gain is +0. Invoking the try button directly still spends no coins.
                Assert.False(GameRun.At(workshop, "_upgradeButton").activeSelf);
                Assert.Equal("Top level", GameRun.Text(workshop, "_сhanceInfoText"));
                Assert.Equal("+0", GameRun.Text(workshop, "_upgradeInfoText"));
                GameRun.Field<Button>(workshop, "_tryUpgradeButton").onClick.Invoke();
                Assert.Equal(soft, GameRun.Money(MoneyType.Soft));
            }
        }

        [Fact]
        public void MoneyArrivingBeforeTheWorkshopPicksAnUpgradeIsTaken()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // Show opens the workshop without the menu tap. The 50 coins arrive before any
                // frame runs, and two steps later the balance is 1050 while the first price of 250
                // is still offered.
                var workshop = GameRun.Gui.Show<UiWorkshopMenuController>();

                ContainerHolder.Container.Resolve<MoneyModule>().Add(MoneyType.Soft, 50);
                GameRun.Steps(2);

                Assert.Equal(1050, GameRun.Money(MoneyType.Soft));
                Assert.Equal("250", GameRun.Text(GameRun.Field<Component>(GameRun.Field<UiUpgradeButton>(workshop, "_upgradeButton"), "_moneyPriceItem"), "_priceText"));
            }
        }

        [Fact]
        public void AResultGivenToTheHiddenChancePanelShowsItsButtonsWhenItOpens()
        {
            using (var run = new GameRun())
            {
                var workshop = OpenWorkshop(run);
                var chance = GameRun.Field<UiUpgradeChancePanel>(workshop, "_chancePanel");
                var boats = ContainerHolder.Container.Resolve<SubmarinesModule>();

                // SetData is called while the panel is still hidden and only then is the panel
                // activated. The successful cancel tap shows its buttons work once it opens, and
                // cancelling closes it.
                chance.SetData(SubmarineBlueprintType.Hull, 0, false, boats.GetStats(boats.GetActiveSubmarine()), 100, 0.5f, 0);
                chance.gameObject.SetActive(true);

                Assert.True(GameRun.Tap(chance, "_cancelButton"));
                Assert.False(chance.gameObject.activeSelf);
            }
        }

        [Fact]
        public void AFailedUpgradeOffersTheBlueprintsBackForGold()
        {
            using (var run = new GameRun())
            {
                // The setup upgrade reaches level 1, so the tap is the 500-coin level-2 attempt.
                // It fails, leaving 1000 − 250 − 500 = 250 coins and 30 − 10 − 10 = 10 blueprints.
                var workshop = OpenWorkshop(run, () => SharedLogicCommand.SubmarineUpgradesModule.TryUpgrade(SubmarineBlueprintType.Hull, 0, 10));

                Assert.True(GameRun.Tap(workshop, "_tryUpgradeButton"));

                Assert.Equal(250, GameRun.Money(MoneyType.Soft));
                Assert.Equal(10, HullBlueprints);
                var chance = GameRun.Field<UiUpgradeChancePanel>(workshop, "_chancePanel");
                // After a failure the panel promises +15% on the next try and offers the 10 spent
                // blueprints back for 200 gold.
                Assert.Equal("Next attempt +15%", GameRun.Text(chance, "_chanceLabel"));
                Assert.Equal("The upgrade failed. Get the 10 blueprints back for 200 gold?", GameRun.Text(chance, "_descriptionText"));

                // Accepting the refund leaves 500 − 200 = 300 gold and 10 + 10 = 20 blueprints,
                // and the workshop's chance text then reads 15%.
                Assert.True(GameRun.Tap(chance, "_okButton"));
                Assert.Equal(300, GameRun.Money(MoneyType.Hard));
                Assert.Equal(20, HullBlueprints);
                Assert.Equal("15%", GameRun.Text(workshop, "_сhanceInfoText"));
            }
        }

        [Fact]
        public void ARefundWithoutTheGoldLeadsToTheShop()
        {
            using (var run = new GameRun())
            {
                var workshop = OpenWorkshop(run, () =>
                {
                    SharedLogicCommand.SubmarineUpgradesModule.TryUpgrade(SubmarineBlueprintType.Hull, 0, 10);
                    // Gold is set to 100, below the 200 refund price, so the panel's OK button
                    // offers to buy gold instead.
                    ContainerHolder.Container.Resolve<MoneyModule>().Add(MoneyType.Hard, 100 - GameRun.Money(MoneyType.Hard));
                });
                Assert.True(GameRun.Tap(workshop, "_tryUpgradeButton"));
                var chance = GameRun.Field<UiUpgradeChancePanel>(workshop, "_chancePanel");
                Assert.Equal("Buy gold", GameRun.Text(chance, "_okButtonLabel"));

                // OK then opens the premium shop and lights the gold glow on the main screen. No
                // refund takes place, so the blueprints stay at 10.
                Assert.True(GameRun.Tap(chance, "_okButton"));

                var shop = Assert.IsType<UiPremiumShopMenu>(GameRun.Top);
                Assert.True(GameRun.Field<Image>(Object.FindObjectOfType<UiMainScreenController>(), "_goldGlow").gameObject.activeSelf);
                Assert.Equal(10, HullBlueprints);
            }
        }

        [Fact]
        public void LockedModuleSlotsSayWhenTheyOpenAndAnOpenOneLeadsToFitting()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var bar = Object.FindObjectOfType<UiConsumablesPanel>();
                var items = GameRun.Field<List<UiConsumableItem>>(bar, "_activeItems");
                // Only items 1 to 3 are read, and a fixed false is put in front for the first
                // place. Item 1 is open while items 2 and 3 are locked, consistent with
                // ConsumableSlotsCount giving 1 slot at boat level 1.
                Assert.Equal(new[] { false, false, true, true }, items.Skip(1).Take(3).Select(i => i.State == ConsumableItemState.Lock).Prepend(false).Take(4));

                // Tapping a locked slot shows a message naming the boat level that opens it, and
                // button A closes that message.
                Assert.True(GameRun.Tap(bar, "_activeItems.2"));
                Assert.Equal("The slot opens at submarine level 2.", GameRun.Field<TextMeshProUGUI>(GameRun.Top, "_descriptionTMP").text);
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));

                // Tapping the open slot goes straight to the consumable menu.
                Assert.True(GameRun.Tap(bar, "_activeItems.1"));
                Assert.IsType<UiConsumableMenuController>(GameRun.Top);
            }
        }

        [Fact]
        public void AModuleIsFittedFromStorageAndTakenOffAgain()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                Assert.True(GameRun.Tap(Object.FindObjectOfType<UiConsumablesPanel>(), "_activeItems.1"));
                var menu = Assert.IsType<UiConsumableMenuController>(GameRun.Top);
                var storage = GameRun.Field<UiConsumableStoragePanel>(menu, "_consumableStoragePanel");
                Assert.Equal("repair_01", storage.SelectedConsumableId);
                Assert.Equal("Install", GameRun.Text(storage, "_name"));
                var consumables = ContainerHolder.Container.Resolve<ConsumableModule>();

                // Installing puts repair_01 in module slot 1 and leaves 0 in storage, and the
                // button label turns to Take off. Pressing the same button again removes the
                // module, after which storage holds 3.
                Assert.True(GameRun.Tap(storage, "_buttonInstall"));
                Assert.Equal("repair_01", ContainerHolder.Container.Resolve<SubmarinesModule>().GetActiveSubmarine().ModuleSlots[1]);
                Assert.Equal(0, consumables.GetConsumableAmount("repair_01"));
                Assert.Equal("Take off", GameRun.Text(storage, "_name"));

                Assert.True(GameRun.Tap(storage, "_buttonInstall"));
                Assert.Equal(3, consumables.GetConsumableAmount("repair_01"));
            }
        }

        [Fact]
        public void EnergyRefillsForGold()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var energy = Object.FindObjectOfType<UIEnergy>();
                // Boat energy starts at 0 of 5, with just under 30 minutes to the next unit. This
                // is the same period the energy rule test derives.
                Assert.Equal("0/5", GameRun.Text(energy, "_EnergyCountText"));
                Assert.StartsWith("00:29:", GameRun.Text(energy, "_timeToRestoreNextEnergyText"));

                // Opening the refill and confirming with button A costs 500 − 450 = 50 gold. It
                // fills energy to 5/5 and hides the countdown.
                Assert.True(GameRun.Tap(energy, "_boatRestoreButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));

                Assert.Equal(450, GameRun.Money(MoneyType.Hard));
                Assert.Equal("5/5", GameRun.Text(energy, "_EnergyCountText"));
                Assert.False(GameRun.At(energy, "_timeToRestoreNextEnergyText").activeInHierarchy);
            }
        }

        [Fact]
        public void EnergyCannotBeBoughtWithoutTheGold()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // Gold is set to 10, below the 50 a refill costs. Confirming shows Not enough
                // money and leaves the 10 gold untouched.
                ContainerHolder.Container.Resolve<MoneyModule>().Add(MoneyType.Hard, 10 - GameRun.Money(MoneyType.Hard));
                var energy = Object.FindObjectOfType<UIEnergy>();

                Assert.True(GameRun.Tap(energy, "_boatRestoreButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));

                Assert.Equal("Not enough money", GameRun.Field<TextMeshProUGUI>(GameRun.Top, "_captionTMP").text);
                Assert.Equal(10, GameRun.Money(MoneyType.Hard));
            }
        }
    }
}
