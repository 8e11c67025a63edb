/*
 * Checks boat rules of the shared logic and a few boat-related views. These are refused slot and
 * submarine commands, the no-slot dialogs, slot placeholders and fatigue bounds. They also cover
 * card number formatting, the ult icon, the water switcher, the dissolve effect and the daily
 * bonus. Commands go through SharedLogicCommand, and their effects are read back from
 * SubmarinesModule and MoneyModule resolved from the container.
 */
using System.Collections.Generic;
using System.Linq;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Defs;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using PlanetCommander;
using S;
using Submarines;
using TMPro;
using UnityDI;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class BoatRuleTests
    {
        /// <summary>
        /// Resolved on every access, so each read uses whatever container the current run has set
        /// up.
        /// </summary>
        private static SubmarinesModule Submarines => ContainerHolder.Container.Resolve<SubmarinesModule>();

        private static MoneyModule Money => ContainerHolder.Container.Resolve<MoneyModule>();

        [Fact]
        public void RefusedCommandsChangeNothing()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // The first boat's serial id, used to check that the refused sale leaves it in
                // place.
                var start = Submarines.GetSubmarine(0).SerialId;

                // Stepping back and then forward leaves the active index at 0.
                SharedLogicCommand.SubmarinesModule.PrevSubmarine();
                SharedLogicCommand.SubmarinesModule.NextSubmarine();
                Assert.Equal(0, Submarines.ActiveSubmarineIndex);
                // The sale is refused: slot 0 keeps the same serial id.
                SharedLogicCommand.SubmarinesModule.SaleSubmarine(start);
                Assert.Equal(start, Submarines.GetSubmarine(0).SerialId);
                // Buying into slot 0, which already holds a boat, is refused, and the slot keeps
                // west_t01.
                SharedLogicCommand.SubmarinesModule.BuyAndEquipSubmarine("west_t2", 0);
                Assert.Equal("west_t01", Submarines.GetSubmarine(0).ItemId);

                // Sets soft money to exactly 50, which is too little for the next slot, so the
                // count stays 1.
                Money.Add(MoneyType.Soft, 50 - Money.GetAmount(MoneyType.Soft));
                SharedLogicCommand.SubmarinesModule.BuyNextSlot();
                Assert.Equal(1, Submarines.SlotsCount);
                // With 300, the second slot is bought for 100, leaving 200. west_t2 is then
                // refused for slot 1, which stays empty.
                Money.Add(MoneyType.Soft, 250);
                SharedLogicCommand.SubmarinesModule.BuyNextSlot();
                SharedLogicCommand.SubmarinesModule.BuyAndEquipSubmarine("west_t2", 1);
                Assert.True(Submarines.SlotIsEmpty(1));
                Assert.Equal(200, Money.GetAmount(MoneyType.Soft));

                // With 1200, three tries buy only one more slot: 1200 - 100 = 1100, and the count
                // stops at 3.
                Money.Add(MoneyType.Soft, 1000);
                for (var i = 0; i < 3; i++)
                {
                    SharedLogicCommand.SubmarinesModule.BuyNextSlot();
                }
                Assert.Equal(3, Submarines.SlotsCount);
                Assert.Equal(1100, Money.GetAmount(MoneyType.Soft));
                // At level 5 the fourth slot can be bought, for 200: 1100 - 200 = 900.
                SharedLogicCommand.ExperienceModule.SetLevel(5);
                SharedLogicCommand.SubmarinesModule.BuyNextSlot();
                Assert.Equal(4, Submarines.SlotsCount);
                Assert.Equal(900, Money.GetAmount(MoneyType.Soft));
            }
        }

        [Fact]
        public void WithoutAnEmptySlotTheBuyOffersTheNextSlotOrSaysAllAreTaken()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // Opens the tree and taps west_t2 to reach its buy screen.
                Assert.True(GameRun.Tap(Object.FindObjectOfType<UiBoatMenuController>(), "_treeButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "west_t2"));
                var buy = GameRun.Top;

                // The only slot is taken, so the buy asks about a new slot instead.
                Assert.True(GameRun.Tap(buy, "_buyButton"));
                Assert.Equal("No empty slot", GameRun.Field<TextMeshProUGUI>(GameRun.Top, "_captionTMP").text);
                // Accepting puts west_t2 into the new slot 1 and leaves 600 soft money.
                Assert.True(GameRun.Tap(GameRun.Top, "_buttonA"));
                Assert.Equal("west_t2", Submarines.GetSubmarine(1).ItemId);
                Assert.Equal(600, Money.GetAmount(MoneyType.Soft));

                // With 1600 and level 5, two more slots are bought and filled with east_t01. That
                // leaves no empty slot and no slot to buy, so the caption changes.
                Money.Add(MoneyType.Soft, 1000);
                SharedLogicCommand.ExperienceModule.SetLevel(5);
                SharedLogicCommand.SubmarinesModule.BuyNextSlot();
                SharedLogicCommand.SubmarinesModule.BuyNextSlot();
                SharedLogicCommand.SubmarinesModule.BuyAndEquipSubmarine("east_t01", 2);
                SharedLogicCommand.SubmarinesModule.BuyAndEquipSubmarine("east_t01", 3);
                Assert.True(GameRun.Tap(Object.FindObjectOfType<UiBoatMenuController>(), "_treeButton"));
                Assert.True(GameRun.Tap(GameRun.Top, "west_t2"));
                Assert.True(GameRun.Tap(GameRun.Top, "_buyButton"));
                Assert.Equal("All slots are taken", GameRun.Field<TextMeshProUGUI>(GameRun.Top, "_captionTMP").text);
            }
        }

        [Fact]
        public void PlaceholdersFillTheLastRowWhenTheCountRunsOut()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var template = Resources.Load<UiSelectBoatMenuController>("UiSelectBoatMenuController");
                // This changes the loaded prefab asset, so every menu shown from it sees one slot.
                // It is set back to 8 at the end so later code sees the usual count.
                GameRun.Set(template, "countAllSlots", 1);

                var menu = GameRun.Gui.Show<UiSelectBoatMenuController>();
                GameRun.Steps(1);

                // With one real slot, five placeholders fill out the rest of the last row.
                Assert.Equal(5, GameRun.Field<List<UiSlotEmpty>>(menu, "_slotsEmpty").Count);
                GameRun.Set(template, "countAllSlots", 8);
            }
        }

        [Fact]
        public void FatigueIsKeptWithinItsLevels()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var boat = Submarines.GetSubmarine(0);

                // 15 is brought down to 10 and -3 up to 0, the two ends of the allowed range.
                boat.FatigueLevel = 15;
                SharedLogicCommand.SubmarinesModule.RecalcFatigue(0);
                Assert.Equal(10, Submarines.GetSubmarine(0).FatigueLevel);
                Submarines.GetSubmarine(0).FatigueLevel = -3;
                SharedLogicCommand.SubmarinesModule.RecalcFatigue(0);
                Assert.Equal(0, Submarines.GetSubmarine(0).FatigueLevel);
            }
        }

        [Fact]
        public void CardsFormatTheirFiguresAndColours()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // The faction colour is compared as an exact Color value, component by component.
                Assert.Equal(new Color(13f / 255, 183f / 255, 1, 1), UiSubmarineRenderData.GetFactionColour(SubmarineFaction.Emperial));
                Assert.Equal(new[] { "w_main", "w_second" }, ContainerHolder.Container.Resolve<Definitions>().GetShipDef("west_t2").TurretWeaponIds);

                var upgrade = Object.Instantiate(Resources.Load<UiBoatInfoUpgrade>("UiBoatInfoUpgrade"));
                upgrade.ShowDefaultInfoBoat("west_t2");
                // Health and its delta round to whole numbers: 1200.4 to 1200 and 150.6 to 151.
                // The main weapon keeps two decimals, 12.345 to 12.35, while its delta 3.6 rounds
                // to 4.
                upgrade.SetHealthTextDelta(1200.4f, 150.6f);
                upgrade.SetMainWeaponTextDelta(12.345f, 3.6f);
                Assert.Equal("1200 + 151", GameRun.Field<TextMeshProUGUI>(upgrade, "_healthText").text);
                Assert.Equal("12.35 + 4", GameRun.Field<TextMeshProUGUI>(upgrade, "_mainWeaponText").text);
            }
        }

        [Fact]
        public void ABoatWithoutAnUltHidesItsIcon()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var definitions = ContainerHolder.Container.Resolve<Definitions>();
                // An empty ShipDef under a new key gives a boat with no ult.
                definitions.ShipDefDict["plain"] = new ShipDef();
                var ult = Object.Instantiate(Resources.Load<UiUltItem>("UiUltItem"));

                ult.SetUltInfo(new SubmarineDef { Id = "west_t2" });
                Assert.True(GameRun.At(ult, "_ultIcon").activeSelf);
                ult.SetUltInfo(new SubmarineDef { Id = "plain" });
                Assert.False(GameRun.At(ult, "_ultIcon").activeSelf);
            }
        }

        [Fact]
        public void OnlyTheFirstWaterIsSwitchedOn()
        {
            using (new GameRun())
            {
                var first = new GameObject("first");
                var second = new GameObject("second");
                first.SetActive(false);
                second.SetActive(false);
                var switcher = new GameObject("water").AddComponent<WaterSwitcher>();
                // Sets the private targets, both inactive, before the switcher's first frame runs.
                GameRun.Set(switcher, "targets", new[] { first, second });

                GameRun.Steps(1);

                Assert.True(first.activeSelf);
                Assert.False(second.activeSelf);
            }
        }

        [Fact]
        public void AShipDissolvesInAfterEightSeconds()
        {
            using (new GameRun())
            {
                // The particle renderer is added with the object, so the setter has one to take
                // the material from.
                var setter = new GameObject("particles", typeof(ParticleSystemRenderer)).AddComponent<ParticleShipMeshAndMaterialSetter>();
                setter.SetMaterialAndMesh(new Mesh(), new Material((Material)null));
                var material = setter.GetComponent<ParticleSystemRenderer>().material;

                // 235 steps, 5 short of 30 × 8, leave the slice at 0. 85 more steps, 75 plus a
                // margin of 10, must bring it to 1.
                GameRun.Steps(30 * 8 - 5);
                Assert.Equal(0f, material.GetFloat("_SliceAmount"));
                GameRun.Steps(30 * 5 / 2 + 10);
                Assert.Equal(1f, material.GetFloat("_SliceAmount"));
            }
        }

        [Fact]
        public void EachBoatsDailyBonusIsPaidOnceAUtcDay()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var first = Submarines.GetActiveSubmarine();
                var second = SharedLogicCommand.SubmarinesModule.BuySubmarine("east_t01");
                var soft = Money.GetAmount(MoneyType.Soft);

                // The first claim pays, a second claim that day returns null, and the other boat
                // still pays: 2 × 100 = 200.
                Assert.NotNull(SharedLogicCommand.SubmarinesModule.ClaimSubmarineDailyBonus(first.SerialId));
                Assert.Null(SharedLogicCommand.SubmarinesModule.ClaimSubmarineDailyBonus(first.SerialId));
                Assert.NotNull(SharedLogicCommand.SubmarinesModule.ClaimSubmarineDailyBonus(second));
                Assert.Equal(soft + 200, Money.GetAmount(MoneyType.Soft));
                // One tick before today's UTC midnight dates the last claim to yesterday, so the
                // first boat pays again: soft + 300.
                first.DailyBonusTime = System.DateTime.UtcNow.Date.AddTicks(-1);
                Assert.NotNull(SharedLogicCommand.SubmarinesModule.ClaimSubmarineDailyBonus(first.SerialId));
                Assert.Equal(soft + 300, Money.GetAmount(MoneyType.Soft));
            }
        }
    }
}
