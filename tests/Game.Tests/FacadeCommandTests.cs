/*
 * Each test starts the game on a data folder of its own and sends commands through the
 * SharedLogicCommand module facades, as a caller would. It then reads the results back in one of
 * two ways. GameRun.Module resolves the live module from the container, while Saved reloads the
 * profile file, so the saved values show that a command was persisted and not only applied in
 * memory. State reaches a module's non-public "State" field by reflection, which lets the tests
 * check values that the module does not expose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraviBex.ConcreteSharedLogic.Modules.LockerModule;
using DraviBex.SharedLogicBase;
using DraviBex.SharedLogic.Modules;
using S;
using Submarines;
using UnityEngine.SceneManagement;
using Xunit;
using Command = DraviBex.SharedLogicClient.SharedLogicCommand;

namespace Game.Tests
{
    /// <summary>
    /// The facade's commands as a caller sends them, each read back from the saved profile.
    /// </summary>
    public class FacadeCommandTests
    {
        /// <summary>
        /// Every call opens the profile file again, so two Saved calls in one assert read the file
        /// twice. The file is DataPath combined with the profile file name.
        /// </summary>
        private static T Saved<T>(GameRun run) where T : class
        {
            return LocalSharedLogic.LoadOrCreate(Path.Combine(run.DataPath, TaskInitUserProfile.ProfileFileName)).GetModule<T>();
        }

        /// <summary>
        /// GameRun.Field searches the module's type and then its base types for an instance field
        /// with this name. It returns null if no such field exists or if the value is not a T.
        /// </summary>
        private static T State<T>(object module) where T : class
        {
            return GameRun.Field<T>(module, "State");
        }

        [Fact]
        public void ACompletedTutorialIsReplayedFromTheMainScreenUntilItIsReset()
        {
            using (var run = new GameRun())
            {
                // A fresh profile that has not finished its tutorial shows no tutorial button that
                // takes a tap. Tap returns false when the button is missing, inactive or not
                // interactable.
                Assert.False(GameRun.Tap(run.ToHangar(), "tutorialButton"));
                // The tutorial is marked complete before the next start, so the main screen reads
                // the completed state when it is built again.
                Command.TutorialModule.CompleteTutorialByIdSL("stage1");

                var main = run.StartToMainMenu();
                var loaded = new List<string>();
                // The handler is added after the start, so it records only the scenes that the tap
                // loads, each as "name mode".
                SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name + " " + mode);
                Assert.True(GameRun.Tap(main, "tutorialButton"));
                Assert.Contains("stage1 Additive", loaded);
                // The replay is offered once per start: the same button takes no second tap until
                // the game starts again.
                Assert.False(GameRun.Tap(main, "tutorialButton"));

                Command.TutorialModule.ResetTutorialByIdSL("stage1");
                // Once the tutorial is reset, a new start offers no replay.
                Assert.False(GameRun.Tap(run.StartToMainMenu(), "tutorialButton"));
            }
        }

        [Fact]
        public void TheTutorialKeepsItsStepChapterAndFirstBattle()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                Command.TutorialModule.SetStep(4);
                Command.TutorialModule.SetChapter(2);
                Command.TutorialModule.SetFirstBattleFinished();

                // The three values are compared as one boxed array, so a single assert reports all
                // of them together.
                var state = State<TutorialState>(Saved<TutorialModule>(run));
                Assert.Equal(new object[] { 4, 2, true }, new object[] { state.Step, state.Chapter, state.FirstBattleFinished });
            }
        }

        [Fact]
        public void BlueprintsOfEachTypeAreAddedAndEachUpgradeCommandPaysItsTypesTry()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // Engine and main weapon each get 10 blueprints and the second weapon gets 20.
                // Each upgrade try below pays 10 of its own type.
                Command.BlueprintModule.AddSubmarineEngineBlueprints(1, 10, "test", "");
                Command.BlueprintModule.AddSubmarineMainWeaponBlueprints(1, 10, "test", "");
                Command.BlueprintModule.AddSubmarineSecondWeaponBlueprints(1, 20, "test", "");
                Command.SubmarineUpgradesModule.TryUpgradeHull(0, 10);
                Command.SubmarineUpgradesModule.TryUpgradeEngine(0, 10);
                Command.SubmarineUpgradesModule.TryUpgradeMainWeapon(0, 10);
                Command.SubmarineUpgradesModule.TryUpgradeSecondWeapon(0, 10);
                // 4 x 250 coins spent: the next try is refused.
                Command.SubmarineUpgradesModule.TryUpgradeSecondWeapon(0, 10);

                // The expected counts trace as follows. Engine and main weapon go from 10 to 0.
                // Second weapon goes from 20 to 10, and the refused fifth try takes nothing. Hull
                // gets no blueprints here yet ends at 20 after its single try, so the new profile
                // starts with 30 hull blueprints.
                var blueprints = Saved<BlueprintModule>(run);
                Assert.Equal(0, Saved<MoneyModule>(run).GetAmount(MoneyType.Soft));
                Assert.Equal(new[] { 20, 0, 0, 10 }, new[] { blueprints.GetAmount(SubmarineBlueprintType.Hull, 1), blueprints.GetAmount(SubmarineBlueprintType.Engine, 1), blueprints.GetAmount(SubmarineBlueprintType.MainWeapon, 1), blueprints.GetAmount(SubmarineBlueprintType.SecondWeapon, 1) });
                // The refused fifth try adds no upgrade entry, so four remain.
                Assert.Equal(4, State<SubmarineUpgradesModuleState>(Saved<SubmarineUpgradesModule>(run)).Upgrades.Count);
            }
        }

        [Fact]
        public void BoatsAreBoughtEquippedWornRepairedAndGiveADailyBonus()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // BuySubmarine returns the new boat's serial id. The next three calls return 0,
                // which marks a refused purchase: west_t01 is the boat the new profile already
                // holds, and "unknown" and "west_prem" are also refused.
                var serialId = Command.SubmarinesModule.BuySubmarine("west_t2");
                Assert.Equal(0, Command.SubmarinesModule.BuySubmarine("west_t01"));
                Assert.Equal(0, Command.SubmarinesModule.BuySubmarine("unknown"));
                Assert.Equal(0, Command.SubmarinesModule.BuySubmarine("west_prem"));
                Command.SubmarinesModule.BuyNextSlot();
                Command.SubmarinesModule.EquipSubmarine(serialId, 1);
                Command.SubmarinesModule.AddFatigue();
                Command.SubmarinesModule.AddFatigue();
                // Two AddFatigue calls raise the boat in slot 0 to fatigue level 2, read from the
                // live module. The ResetFatigue call that follows brings it back to 0, as the
                // saved value below shows.
                Assert.Equal(2, GameRun.Module<SubmarinesModule>().GetSubmarine(0).FatigueLevel);
                Command.SubmarinesModule.ResetFatigue(0, false);
                Assert.Equal("daily_soft_100", Command.SubmarinesModule.ClaimSubmarineDailyBonus(serialId).Id);
                // The bonus can be claimed only once, so a second claim for the same boat returns
                // null.
                Assert.Null(Command.SubmarinesModule.ClaimSubmarineDailyBonus(serialId));
                Command.SubmarinesModule.SetAdsTimeStamp();

                var saved = Saved<SubmarinesModule>(run);
                // The soft total is written as its own trace: 1000, less 300 and 100, plus the 100
                // of the daily_soft_100 bonus. The hard total is 500 less 50. The bought west_t2
                // was equipped into slot 1.
                Assert.Equal(new object[] { "west_t2", 0, 1000 - 300 - 100 + 100, 500 - 50 }, new object[] { saved.GetSubmarine(1).ItemId, saved.GetSubmarine(0).FatigueLevel, Saved<MoneyModule>(run).GetAmount(MoneyType.Soft), Saved<MoneyModule>(run).GetAmount(MoneyType.Hard) });
                Assert.NotEqual(default(DateTime), State<SubmarinesModuleState>(saved).AdsTimeStamp);
            }
        }

        [Fact]
        public void ModulesAreConsumedRefilledAndEmblemsSpent()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var boat = GameRun.Module<SubmarinesModule>().GetSubmarine(0);
                Command.ConsumableModule.EquipModule(boat.SerialId, "repair_01", 1);
                Command.ConsumableModule.ConsumeModule(boat.SerialId, "repair_01");
                Command.ConsumableModule.ConsumeModule(boat.SerialId, "speed_01");
                Command.ConsumableModule.AddModule("repair_01", 2);
                Command.ConsumableModule.Refill(boat.SerialId);
                // The live boat is edited directly here, with no command. The saved boat shows no
                // repair_02 afterwards.
                boat.ModuleSlots[0] = "repair_02";
                boat.Modules.Add(new ConsumableModuleItem { ItemId = "repair_02" });
                Command.ConsumableModule.SpendEmblems();

                var saved = Saved<SubmarinesModule>(run).GetSubmarine(0);
                // The saved boat holds four repair_01 modules. Stock repair_01 ends at 0 and
                // speed_01 at 2.
                Assert.Equal(4, saved.Modules.FindAll(m => m.ItemId == "repair_01").Count);
                Assert.DoesNotContain(saved.Modules, m => m.ItemId == "repair_02");
                Assert.Equal(new[] { 0, 2 }, new[] { Saved<ConsumableModule>(run).GetConsumableAmount("repair_01"), Saved<ConsumableModule>(run).GetConsumableAmount("speed_01") });
            }
        }

        [Fact]
        public void AChestIsGivenByIdOrRarityWithItsBonus()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var soft = GameRun.Money(MoneyType.Soft);
                var keys = GameRun.Money(MoneyType.Keys);
                // Both calls return the rewards they granted. The first reward's id must belong to
                // the matching box, and rarity 2 draws from piratebox_epic. An unknown chest id
                // returns null and grants nothing.
                var common = Command.ChestModule.GiveChestById("piratebox_common");
                var epic = Command.ChestModule.GiveChestByRarity(2);
                Assert.Null(Command.ChestModule.GiveChestById("unknown"));

                Assert.Contains(common[0].Id, GameRun.Module<SubmarineRouletteModule>().GetBox("piratebox_common").RewardIds);
                Assert.Contains(epic[0].Id, GameRun.Module<SubmarineRouletteModule>().GetBox("piratebox_epic").RewardIds);
                // Only lower bounds are checked because the rolled rewards vary. Soft rises by at
                // least the 20 and 100 bonuses of the two chests, and keys never fall.
                Assert.True(Saved<MoneyModule>(run).GetAmount(MoneyType.Soft) >= soft + 20 + 100);
                Assert.True(Saved<MoneyModule>(run).GetAmount(MoneyType.Keys) >= keys);
            }
        }

        [Fact]
        public void TheLevelIsSetWithinThoseListed()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // Level 3 sets experience to 300 in the live module.
                Command.ExperienceModule.SetLevel(3);
                Assert.Equal(300, GameRun.Module<ExperienceModule>().Exp);
                // Level 9 is beyond the listed levels, so the saved profile ends at the highest
                // one: level 5 with 1000 experience.
                Command.ExperienceModule.SetLevel(9);

                Assert.Equal(new[] { 5, 1000 }, new[] { Saved<ExperienceModule>(run).Level, Saved<ExperienceModule>(run).Exp });
            }
        }

        [Fact]
        public void ALockerOpensByPremiumOnlyWhilePremiumIsActive()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // Without active premium the unlock does nothing, and west_t3 stays locked.
                Command.LockerModule.UnlockByPremium("west_t3");
                Assert.True(GameRun.Module<LockerModule>().IsLocked("west_t3"));
                GameRun.Module<PremiumModule>().AddPremiumDays(1);
                Command.LockerModule.UnlockByPremium("unknown");
                Command.LockerModule.UnlockByPremium("west_t3");

                // After one premium day is added, the unknown id is not recorded, so the list
                // holds exactly west_t3.
                Assert.Equal(new[] { "west_t3" }, State<LockerModuleState>(Saved<LockerModule>(run)).PremiumUnlocked);
                Assert.False(GameRun.Module<LockerModule>().IsLocked("west_t3"));
            }
        }

        [Fact]
        public void AMoneyPacketIsPaidAndGivenUnlessTheGoldIsShort()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // A new profile has 1000 soft and 500 hard, per the boat test. soft_1000 therefore
                // brings soft to 2000 and leaves 200 hard, which is too little for soft_5000. The
                // unknown packet changes nothing.
                Command.MoneyModule.BuyMoneyPacket("soft_1000");
                Command.MoneyModule.BuyMoneyPacket("soft_5000");
                Command.MoneyModule.BuyMoneyPacket("unknown");

                Assert.Equal(new[] { 2000, 200 }, new[] { Saved<MoneyModule>(run).GetAmount(MoneyType.Soft), Saved<MoneyModule>(run).GetAmount(MoneyType.Hard) });
            }
        }

        [Fact]
        public void ABoatIsRemovedFromStorageButNotFromASlot()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                var serialId = Command.SubmarinesModule.BuySubmarine("west_t2");
                // RemoveItem returns 0 for the boat equipped in slot 0 and leaves it in place. It
                // returns 1 for the bought boat, which is removed, so only west_t01 is saved.
                Assert.Equal(0, Command.StorageModule.RemoveItem(GameRun.Module<SubmarinesModule>().GetSubmarine(0).SerialId));
                Assert.Equal(1, Command.StorageModule.RemoveItem(serialId));

                Assert.Equal(new[] { "west_t01" }, Saved<SubmarinesModule>(run).GetAllSubmarines().ConvertAll(s => s.ItemId));
            }
        }

        [Fact]
        public void TheIdentityKeepsTheFirstLoginAndTheTimeZone()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // Only the time zone's exact value is checked. The first login time is checked
                // only for having moved off default(DateTime).
                Command.PlayerIdentity.SetFirstLoginTime();
                Command.PlayerIdentity.SetTimeZone(3);

                var state = State<PlayerIdentityState>(Saved<PlayerIdentity>(run));
                Assert.Equal(3, state.TimeZone);
                Assert.NotEqual(default(DateTime), state.FirstLoginTime);
            }
        }

        [Fact]
        public void RatingIsPutOffOrRefused()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // The delay count and the refusal are saved side by side, and neither clears the
                // other.
                Command.RateGameModule.RateGameLater(12);
                Command.RateGameModule.NeverRateGame();

                var state = State<RateGameState>(Saved<RateGameModule>(run));
                Assert.Equal(new object[] { 12, true }, new object[] { state.RateLaterMatches, state.NeverRate });
            }
        }

        [Fact]
        public void TheRouletteSeasonStarts()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // Only a start time other than default(DateTime) is checked.
                Command.RouletteEventsModule.StartSeason();

                Assert.NotEqual(default(DateTime), State<RouletteEventsState>(Saved<RouletteEventsModule>(run)).SeasonStartTime);
            }
        }

        [Fact]
        public void TheLegacyStateIsReplaced()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();
                // The live state object is taken before the command so that its identity can be
                // compared afterwards.
                var before = State<LegacyUserProfile>(GameRun.Module<PlanetCommanderStateLogic>());
                Command.PlanetCommanderStateLogic.SetState(new LegacyUserProfile());

                // The live module holds a different object after SetState, and the saved profile
                // holds a non-null legacy state.
                Assert.NotSame(before, State<LegacyUserProfile>(GameRun.Module<PlanetCommanderStateLogic>()));
                Assert.NotNull(State<LegacyUserProfile>(Saved<PlanetCommanderStateLogic>(run)));
            }
        }
    }
}
