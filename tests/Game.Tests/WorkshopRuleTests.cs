/*
 * Checks workshop rules directly against the shared-logic modules and single UI widgets, without
 * going through the menus. Each test brings a run to the main menu, or only starts it, then sets
 * balances or state through the modules and SharedLogicCommand. The resulting numbers or widget
 * states are then read back. The refusal cases set a balance just under a known price and check
 * that nothing changed. The button tests drive UIColorButton through taps and pointer events.
 */
using System;
using System.Linq;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using S;
using Submarines;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class WorkshopRuleTests
    {
        /// <summary>
        /// Resolved on each read, so it always reflects the submarine that is active at that
        /// moment.
        /// </summary>
        private static SubmarineItem Boat => GameRun.Module<SubmarinesModule>().GetActiveSubmarine();

        [Fact]
        public void UpgradesRefundsAndEnergyAreRefusedWhenShort()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var money = GameRun.Module<MoneyModule>();
                var blueprints = GameRun.Module<BlueprintModule>();

                // Adding 100 minus the current balance sets soft coins to exactly 100, below the
                // 250 a first upgrade costs. The hull upgrade is refused and the 30 hull
                // blueprints stay.
                money.Add(MoneyType.Soft, 100 - money.GetAmount(MoneyType.Soft));
                SharedLogicCommand.SubmarineUpgradesModule.TryUpgrade(SubmarineBlueprintType.Hull, 0, 10);
                Assert.Equal(30, blueprints.GetAmount(SubmarineBlueprintType.Hull, 1));
                // With 900 added the balance is 1000, enough for the price. Yet the engine attempt
                // still leaves the coins and the engine level unchanged, so it is refused for some
                // other shortage.
                money.Add(MoneyType.Soft, 900);
                SharedLogicCommand.SubmarineUpgradesModule.TryUpgrade(SubmarineBlueprintType.Engine, 0, 10);
                Assert.Equal(1000, money.GetAmount(MoneyType.Soft));
                Assert.Equal(0, GameRun.Module<SubmarineUpgradesModule>().GetSubmarineUpgradeLevel(SubmarineBlueprintType.Engine, Boat));

                // Gold is set to 10, short of the 200 this refund asks. Neither the refund nor the
                // full energy purchase may change blueprints, gold or the empty boat energy.
                money.Add(MoneyType.Hard, 10 - money.GetAmount(MoneyType.Hard));
                SharedLogicCommand.SubmarineUpgradesModule.TryRefundBlueprints(MoneyType.Hard, 200, SubmarineBlueprintType.Hull, 1, 10);
                SharedLogicCommand.EnergyModule.BuyFullEnergy(EnergyType.Boat, DateTime.UtcNow.Ticks);
                Assert.Equal(30, blueprints.GetAmount(SubmarineBlueprintType.Hull, 1));
                Assert.Equal(10, money.GetAmount(MoneyType.Hard));
                Assert.Equal(0, GameRun.Module<EnergyModule>().GetCurrentAmount(EnergyType.Boat, DateTime.UtcNow));
            }
        }

        [Fact]
        public void TheChancePanelPricesTheRefundAndShowsTheNextChance()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                SharedLogicCommand.SubmarineUpgradesModule.TryUpgrade(SubmarineBlueprintType.Hull, 0, 10);
                var workshop = GameRun.Gui.Show<UiWorkshopMenuController>();
                GameRun.Steps(1);
                var chance = GameRun.Field<UiUpgradeChancePanel>(workshop, "_chancePanel");
                chance.gameObject.SetActive(true);

                // SetData fills the panel from these arguments. The asserts expect 15 needed
                // blueprints, a 300 price, the 0.4 chance in the main ring and 0.55 in the next
                // ring. The next ring is 0.15 higher, the same +15% step shown after a failed
                // upgrade.
                chance.SetData(SubmarineBlueprintType.Hull, 0, false, GameRun.Module<SubmarinesModule>().GetStats(Boat), 100, 0.4f, 5);

                Assert.Equal(15, (int)GameRun.Field<object>(chance, "needBlueprints"));
                Assert.Equal(300, GameRun.Field<PriceDef>(chance, "_priceDef").CurrencyAmount);
                Assert.Equal(0.40f, GameRun.Field<Image>(chance, "_bigRingFill").fillAmount, 2);
                Assert.Equal(0.55f, GameRun.Field<Image>(chance, "_bigRingFillNext").fillAmount, 2);
            }
        }

        [Fact]
        public void ConsumableSlotsOpenWithTheBoatsLevel()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var consumables = GameRun.Module<ConsumableModule>();
                var def = GameRun.Module<Definitions>().SubmarineDefDict["west_t01"];
                var boat = new SubmarineItem { ItemId = "west_t01" };

                // Boat levels 1 to 4 map to 1, 2, 2 and 3 slots, so for west_t01 new slots open at
                // levels 1, 2 and 4. The same SubmarineItem is reused with only its Level changed.
                Assert.Equal(new[] { 1, 2, 2, 3 }, new[] { 1, 2, 3, 4 }.Select(level =>
                {
                    boat.Level = level;
                    return consumables.ConsumableSlotsCount(boat, def);
                }));
            }
        }

        [Fact]
        public void EnergyComesBackAUnitAPeriod()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var now = DateTime.UtcNow;
                // Energy is empty and was last refilled 65 minutes ago. The expected 2 units and
                // 25 minutes fit a 30-minute period: 65 = 2 × 30 + 5, leaving 30 − 5 = 25 minutes.
                SharedLogicCommand.EnergyModule.AddEnergyState(new EnergyState { Type = EnergyType.Boat, Amount = 0, LastRefillTime = now.AddMinutes(-65).Ticks });

                var energy = GameRun.Module<EnergyModule>();
                Assert.Equal(2, energy.GetCurrentAmount(EnergyType.Boat, now));
                Assert.Equal(25, Math.Round(energy.SpanToNextRefill(EnergyType.Boat, now).TotalMinutes));
            }
        }

        [Fact]
        public void AColourButtonClicksOnceUntilItIsReset()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var button = Object.Instantiate(Resources.Load<UIColorButton>("UIColorButton"));
                var clicks = 0;
                button.OnClickEvent = () => clicks++;
                button.Name = "OK";
                button.Icon = "2";
                // Setting Icon prefixes the label with a TextMeshPro sprite tag that uses the icon
                // text as its index.
                Assert.Equal("<sprite index=2> OK", GameRun.Field<TextMeshProUGUI>(button, "_name").text);

                // The first tap counts one click and leaves the button Active. A second tap while
                // Active adds no click, so the count stays 1.
                Assert.True(GameRun.Tap(button, ""));
                Assert.Equal(ButtonState.Active, button.State);
                GameRun.Tap(button, "");
                Assert.Equal(1, clicks);

                // Deactivating the object resets Active to Normal. A Disabled button keeps that
                // state through a later enable and disable.
                button.gameObject.SetActive(false);
                Assert.Equal(ButtonState.Normal, button.State);
                button.Disable();
                button.gameObject.SetActive(true);
                button.gameObject.SetActive(false);
                Assert.Equal(ButtonState.Disabled, button.State);
            }
        }

        [Fact]
        public void AColourButtonReleasedOffItGoesBackWithoutAClick()
        {
            using (var run = new GameRun())
            {
                run.Start();
                var button = Object.Instantiate(Resources.Load<UIColorButton>("UIColorButton"));
                var clicks = 0;
                button.OnClickEvent = () => clicks++;
                var data = new PointerEventData();

                button.OnPointerEnter(data);
                button.OnPointerDown(data);
                Assert.Equal(ButtonState.Pressed, button.State);
                // Leaving the button before releasing cancels the press. The state falls back to
                // Normal and OnClickEvent never runs.
                button.OnPointerExit(data);
                button.OnPointerUp(data);
                Assert.Equal(ButtonState.Normal, button.State);
                Assert.Equal(0, clicks);
            }
        }
    }
}
