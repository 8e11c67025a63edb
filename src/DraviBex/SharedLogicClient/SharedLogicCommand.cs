/*
 * Exposes game commands to client code as static methods, grouped into nested classes by module.
 * Each method copies its arguments into a payload object of a matching type and serializes it. It
 * wraps those bytes in a CommandContainer next to a fixed integer CommandId, serializes the
 * container, and passes the result to a shared CommandProcessor through ExecuteCommand<T>. The
 * processor is the only shared state: it is resolved from the UnityDI container on first use and
 * cached in a static field, so that container must be ready before any command method runs.
 * Methods without a result ask for object and drop it; the others return whatever
 * ExecuteCommand<T> yields, typed by the generic argument.
 */
using System.Collections.Generic;
using DraviBex.ServerShared;
using DraviBex.SharedLogicBase;
using DraviBex.SharedLogicClient;
using DraviBex.SharedLogicDefinitions;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.UniversalSerializer;
using S;

// ReSharper disable once CheckNamespace

namespace DraviBex.SharedLogicClient
{
    /// <summary>
    /// Holds no instance state; all work goes through the static methods of the nested module
    /// classes and the cached processor, so nothing is gained by constructing it.
    /// </summary>
    public class SharedLogicCommand
    {
        // ReSharper disable once InconsistentNaming
        private static CommandProcessor _commandProcessor;

        /// <summary>
        /// Every command method in the nested classes reads this property. It is private, but the
        /// nested module classes can still use it because C# lets nested types reach their outer
        /// type's private members. The first read resolves the processor and stores it; later reads
        /// return the stored instance without touching the container again.
        /// </summary>
        private static CommandProcessor CommandProcessor
        {
            get
            {
                // Null means the processor has not been resolved yet. The field is written only on
                // the next line, so nothing here resets it; if Resolve ever produced null, the
                // next read would simply try again.
                if (_commandProcessor == null)
                {
                    // The container has to be able to provide a CommandProcessor by the time the
                    // first command is sent, because that first send is what triggers this call.
                    // Nothing resolves it earlier.
                    _commandProcessor = UnityDI.ContainerHolder.Container.Resolve<CommandProcessor>();
                }

                // Returns the cached instance, so every module class shares one processor for the
                // life of the process.
                return _commandProcessor;
            }
        }

        /// <summary>
        /// Commands for placing achievements into numbered slots and clearing them. The slot is a
        /// plain int passed through with no range check on this side.
        /// </summary>
        public class AchievementsModule
        {
            /// <summary>
            /// Worked example: EquipAchievement("a1", 2) builds a payload with achievementId "a1"
            /// and slot 2 and serializes it into CommandData. That is paired with CommandId
            /// 1087528472, the whole container is serialized, and those bytes are sent; the object
            /// result is discarded.
            /// </summary>
            [SharedCommand("")]
            public static void EquipAchievement(string achievementId, int slot)
            {
                // There are two serialization passes. The inner payload becomes opaque bytes
                // inside the container, and the container becomes the bytes that are sent. The
                // CommandId next to those bytes is the only marker of which payload type they
                // hold, so an id and its payload type must always be changed together.
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1087528472, // AchievementsModule_EquipAchievement
                    CommandData = Serializer.Serialize(new AchievementsModule_EquipAchievement
                    {
                        achievementId = achievementId,
                        slot = slot
                    })
                });
                // Asks for object because this command has no result to return; the value that
                // comes back is ignored.
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Only the slot index travels. No achievement id is needed, so the client sends this
	        /// the same way whether or not anything is equipped in that slot.
	        /// </summary>
	        [SharedCommand("")]
            public static void UnequipAchievement(int slot)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1032342867, // AchievementsModule_UnequipAchievement
                    CommandData = Serializer.Serialize(new AchievementsModule_UnequipAchievement
                    {
                        slot = slot
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Commands around a finished match. RegisterResult and MatchEnd carry whole objects, while
        /// GiveRewards and ClaimReward carry just a match id string. Those two have the same
        /// payload shape but separate payload types and ids.
        /// </summary>
        public class BattleResultsModule
        {
            /// <summary>
            /// The BattleResult is placed in the payload whole and serialized with it, so its state
            /// at call time is what gets sent. No null check is made here.
            /// </summary>
            [SharedCommand("")]
            public static void RegisterResult(BattleResult battleResult)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 234276661, // BattleResultsModule_RegisterResult
                    CommandData = Serializer.Serialize(new BattleResultsModule_RegisterResult
                    {
                        battleResult = battleResult
                    })
                });
                // Nothing is read back. Any outcome of registering the result has to be observed
                // by other means than this return value.
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Has the same single string field as ClaimReward but CommandId 936315446 instead of
	        /// -645630259. Swapping the ids would send one command where the other was meant.
	        /// </summary>
	        [SharedCommand("")]
            public static void GiveRewards(string matchId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 936315446, // BattleResultsModule_GiveRewards
                    CommandData = Serializer.Serialize(new BattleResultsModule_GiveRewards
                    {
                        matchId = matchId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// The parameter and its type share the name MatchEnd. In the initializer the left side
	        /// is the payload field and the right side is the parameter.
	        /// </summary>
	        [SharedCommand("")]
            public static void MatchEnd(MatchEnd matchEnd)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -504871512, // BattleResultsModule_MatchEnd
                    CommandData = Serializer.Serialize(new BattleResultsModule_MatchEnd
                    {
                        matchEnd = matchEnd
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Takes the match id only; it is copied into the payload unchecked, so an empty or
	        /// null string reaches the processor unchanged.
	        /// </summary>
	        [SharedCommand("")]
            public static void ClaimReward(string matchId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -645630259, // BattleResultsModule_ClaimReward
                    CommandData = Serializer.Serialize(new BattleResultsModule_ClaimReward
                    {
                        matchId = matchId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Grants blueprints either through one method per submarine part or through
        /// AddSubmarineBlueprints, which takes the part as a SubmarineBlueprintType. The per-part
        /// methods are not routed to the generic one: each sends its own payload type and
        /// CommandId.
        /// </summary>
        public class BlueprintModule
        {
            /// <summary>
            /// tier, amount, source and itemId are copied into the payload as given. No limits are
            /// checked here, so a zero or negative amount reaches the processor unchanged.
            /// </summary>
            [SharedCommand("")]
            public static void AddSubmarineHullBlueprints(int tier, int amount, string source, string itemId)
            {
                // The four fields line up one-to-one with the parameters. Adding a parameter means
                // adding the field to the payload type as well, or the value never leaves this
                // method.
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1874612245, // BlueprintModule_AddSubmarineHullBlueprints
                    CommandData = Serializer.Serialize(new BlueprintModule_AddSubmarineHullBlueprints
                    {
                        tier = tier,
                        amount = amount,
                        source = source,
                        itemId = itemId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Has the same parameters as the hull variant. The payload type and CommandId
	        /// 2008200910 are the only things that tell this command apart from the hull one.
	        /// </summary>
	        [SharedCommand("")]
            public static void AddSubmarineEngineBlueprints(int tier, int amount, string source, string itemId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 2008200910, // BlueprintModule_AddSubmarineEngineBlueprints
                    CommandData = Serializer.Serialize(new BlueprintModule_AddSubmarineEngineBlueprints
                    {
                        tier = tier,
                        amount = amount,
                        source = source,
                        itemId = itemId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Main weapon counterpart of the hull and engine methods, sent under CommandId
	        /// 279266907 with the same four fields.
	        /// </summary>
	        [SharedCommand("")]
            public static void AddSubmarineMainWeaponBlueprints(int tier, int amount, string source, string itemId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 279266907, // BlueprintModule_AddSubmarineMainWeaponBlueprints
                    CommandData = Serializer.Serialize(new BlueprintModule_AddSubmarineMainWeaponBlueprints
                    {
                        tier = tier,
                        amount = amount,
                        source = source,
                        itemId = itemId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Second weapon counterpart, under CommandId -475386085. Its payload shape matches the
	        /// other per-part methods exactly.
	        /// </summary>
	        [SharedCommand("")]
            public static void AddSubmarineSecondWeaponBlueprints(int tier, int amount, string source, string itemId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -475386085, // BlueprintModule_AddSubmarineSecondWeaponBlueprints
                    CommandData = Serializer.Serialize(new BlueprintModule_AddSubmarineSecondWeaponBlueprints
                    {
                        tier = tier,
                        amount = amount,
                        source = source,
                        itemId = itemId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Carries blueprintType on top of the four fields the per-part methods send, so one
	        /// command covers any part. For example, a hull-type call here and
	        /// AddSubmarineHullBlueprints with the same tier and amount still go out under
	        /// different ids: 2077102982 and 1874612245.
	        /// </summary>
	        [SharedCommand("Добавить блупринтов указанного тира")]
            public static void AddSubmarineBlueprints(SubmarineBlueprintType blueprintType, int tier, int amount, string source, string itemId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 2077102982, // BlueprintModule_AddSubmarineBlueprints
                    CommandData = Serializer.Serialize(new BlueprintModule_AddSubmarineBlueprints
                    {
                        blueprintType = blueprintType,
                        tier = tier,
                        amount = amount,
                        source = source,
                        itemId = itemId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Both methods return the List&lt;ChestsRewardDef&gt; that ExecuteCommand yields. The
        /// generic argument is what types that result, so a change to the return type needs a
        /// matching change to the argument.
        /// </summary>
        public class ChestModule
        {
            /// <summary>
            /// Names the chest by its string id. The rewards list comes back from the processor
            /// rather than being built here.
            /// </summary>
            [SharedCommand("")]
            public static List<ChestsRewardDef> GiveChestById(string chestId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 19103018, // ChestModule_GiveChestById
                    CommandData = Serializer.Serialize(new ChestModule_GiveChestById
                    {
                        chestId = chestId
                    })
                });
                // Returns the processor's result directly, with no copy or check. An empty list or
                // a null passes straight through to the caller.
                return CommandProcessor.ExecuteCommand<List<ChestsRewardDef>>(cmdBytes);
            }

	        /// <summary>
	        /// Names the chest by an int rarity instead of an id. The value is not range-checked,
	        /// so any int is sent.
	        /// </summary>
	        [SharedCommand("")]
            public static List<ChestsRewardDef> GiveChestByRarity(int chestRarity)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 2097082761, // ChestModule_GiveChestByRarity
                    CommandData = Serializer.Serialize(new ChestModule_GiveChestByRarity
                    {
                        chestRarity = chestRarity
                    })
                });
                return CommandProcessor.ExecuteCommand<List<ChestsRewardDef>>(cmdBytes);
            }
        }
        /// <summary>
        /// Commands that move consumable modules between storage and a submarine. A submarine is
        /// named by its int submarineSerialId and a module by its string moduleId, and slotIndex
        /// picks the slot where a command needs one.
        /// </summary>
        public class ConsumableModule
        {
            /// <summary>
            /// Sends only the submarine and the module, with no slot index, so this command never
            /// names a slot.
            /// </summary>
            [SharedCommand("Тратит указанный модуль подлодки (не следит за верменем и кд)")]
            public static void ConsumeModule(int submarineSerialId, string moduleId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1343762884, // ConsumableModule_ConsumeModule
                    CommandData = Serializer.Serialize(new ConsumableModule_ConsumeModule
                    {
                        submarineSerialId = submarineSerialId,
                        moduleId = moduleId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Takes a slotIndex with the two ids. There is no amount parameter, so the caller
	        /// cannot choose how many modules are loaded.
	        /// </summary>
	        [SharedCommand("Загружает максимальное количество модулей указанного типа со склада в лодку")]
            public static void EquipModule(int submarineSerialId, string moduleId, int slotIndex)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1102591768, // ConsumableModule_EquipModule
                    CommandData = Serializer.Serialize(new ConsumableModule_EquipModule
                    {
                        submarineSerialId = submarineSerialId,
                        moduleId = moduleId,
                        slotIndex = slotIndex
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Unlike EquipModule, this reads an int back through ExecuteCommand&lt;int&gt; and
	        /// returns it. What the number means is decided by the processing side.
	        /// </summary>
	        [SharedCommand("Выгружает все модули указанного типа на склад из лодки")]
            public static int UnequipModule(int submarineSerialId, string moduleId, int slotIndex)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -946090344, // ConsumableModule_UnequipModule
                    CommandData = Serializer.Serialize(new ConsumableModule_UnequipModule
                    {
                        submarineSerialId = submarineSerialId,
                        moduleId = moduleId,
                        slotIndex = slotIndex
                    })
                });
                // The generic argument has to match the int return type. Asking for object here
                // would need a cast before the value could be returned.
                return CommandProcessor.ExecuteCommand<int>(cmdBytes);
            }

	        /// <summary>
	        /// Both module ids and the slot go into one payload. The swap is therefore a single
	        /// command, not an UnequipModule call followed by an EquipModule call from the client.
	        /// </summary>
	        [SharedCommand("Замена одного модуля на другой")]
            public static void ChangeModule(int submarineSerialId, string unequipModuleId, string equipModuleId, int slotIndex)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1574558964, // ConsumableModule_ChangeModule
                    CommandData = Serializer.Serialize(new ConsumableModule_ChangeModule
                    {
                        submarineSerialId = submarineSerialId,
                        unequipModuleId = unequipModuleId,
                        equipModuleId = equipModuleId,
                        slotIndex = slotIndex
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Takes no arguments, but an empty payload instance is still serialized. That way
	        /// CommandData always holds bytes of the type paired with CommandId -27226921.
	        /// </summary>
	        [SharedCommand("Потратить эмблемы поставленные в слоты")]
            public static void SpendEmblems()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -27226921, // ConsumableModule_SpendEmblems
                    CommandData = Serializer.Serialize(new ConsumableModule_SpendEmblems
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Names only the submarine. The caller does not choose which modules are topped up or
	        /// by how much.
	        /// </summary>
	        [SharedCommand("Пополняет все модули лодки если они есть на складе")]
            public static void Refill(int submarineSerialId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -310221824, // ConsumableModule_Refill
                    CommandData = Serializer.Serialize(new ConsumableModule_Refill
                    {
                        submarineSerialId = submarineSerialId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Adds by module id and amount. Unlike the other commands in this class, it names no
	        /// submarine.
	        /// </summary>
	        [SharedCommand("")]
            public static void AddModule(string moduleId, int amount)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1589013967, // ConsumableModule_AddModule
                    CommandData = Serializer.Serialize(new ConsumableModule_AddModule
                    {
                        moduleId = moduleId,
                        amount = amount
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Daily reward commands. ResetRewards and Refresh send empty payloads, so only their
        /// CommandIds and result types tell them apart.
        /// </summary>
        public class DailyRewardModule
        {
            /// <summary>
            /// An empty payload is sent. Nothing identifies which rewards are reset beyond the
            /// command itself.
            /// </summary>
            [SharedCommand("")]
            public static void ResetRewards()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1112322586, // DailyRewardModule_ResetRewards
                    CommandData = Serializer.Serialize(new DailyRewardModule_ResetRewards
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// withBonus is a single bool copied into the payload. The returned ChestsRewardDef is
	        /// whatever the processor yields.
	        /// </summary>
	        [SharedCommand("")]
            public static ChestsRewardDef ClaimRewards(bool withBonus)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 532971043, // DailyRewardModule_ClaimRewards
                    CommandData = Serializer.Serialize(new DailyRewardModule_ClaimRewards
                    {
                        withBonus = withBonus
                    })
                });
                return CommandProcessor.ExecuteCommand<ChestsRewardDef>(cmdBytes);
            }

	        /// <summary>
	        /// Returns an int through ExecuteCommand&lt;int&gt;. No arguments are sent, so the
	        /// result depends only on state held elsewhere.
	        /// </summary>
	        [SharedCommand("")]
            public static int Refresh()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1904384798, // DailyRewardModule_Refresh
                    CommandData = Serializer.Serialize(new DailyRewardModule_Refresh
                    {

                    })
                });
                return CommandProcessor.ExecuteCommand<int>(cmdBytes);
            }
        }
        /// <summary>
        /// A module separate from DailyRewardModule, with its own payload types and ids.
        /// ClaimAllRewards returns a list, whereas DailyRewardModule.ClaimRewards returns a single
        /// ChestsRewardDef.
        /// </summary>
        public class DailyRewardsConcreteModule
        {
            /// <summary>
            /// Takes the same single bool as DailyRewardModule.ClaimRewards, but reads back a
            /// List&lt;ChestsRewardDef&gt;. The two calls are not interchangeable.
            /// </summary>
            [SharedCommand("")]
            public static List<ChestsRewardDef> ClaimAllRewards(bool withBonus)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -2041424456, // DailyRewardsConcreteModule_ClaimAllRewards
                    CommandData = Serializer.Serialize(new DailyRewardsConcreteModule_ClaimAllRewards
                    {
                        withBonus = withBonus
                    })
                });
                return CommandProcessor.ExecuteCommand<List<ChestsRewardDef>>(cmdBytes);
            }

	        /// <summary>
	        /// Sends day and premDay together in one payload, so both values arrive in the same
	        /// command rather than as two separate sets.
	        /// </summary>
	        [SharedCommand("Исключтельно для дебага!!!")]
            public static void SetDay(int day, int premDay)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -53064912, // DailyRewardsConcreteModule_SetDay
                    CommandData = Serializer.Serialize(new DailyRewardsConcreteModule_SetDay
                    {
                        day = day,
                        premDay = premDay
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// The only argument is an int day, copied straight into the payload with no conversion
	        /// to a time value on this side.
	        /// </summary>
	        [SharedCommand("Исключтельно для дебага!!!")]
            public static void SetClaimTime(int day)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1151073812, // DailyRewardsConcreteModule_SetClaimTime
                    CommandData = Serializer.Serialize(new DailyRewardsConcreteModule_SetClaimTime
                    {
                        day = day
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Energy is addressed by EnergyType throughout. GetEnergyState and GetRestorePrice use the
        /// same ExecuteCommand path as the commands that change state, and only their generic
        /// argument differs.
        /// </summary>
        public class EnergyModule
        {
            /// <summary>
            /// The whole EnergyState object is serialized into the payload. Its contents at call
            /// time are what get sent.
            /// </summary>
            [SharedCommand("")]
            public static void AddEnergyState(EnergyState energyState)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1425680106, // EnergyModule_AddEnergyState
                    CommandData = Serializer.Serialize(new EnergyModule_AddEnergyState
                    {
                        energyState = energyState
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Even a read goes out as a serialized command. The EnergyState returned is the
	        /// processor's result, typed by the generic argument, not a value cached here.
	        /// </summary>
	        [SharedCommand("Получить стейт по типу")]
            public static EnergyState GetEnergyState(EnergyType energyType)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 919539442, // EnergyModule_GetEnergyState
                    CommandData = Serializer.Serialize(new EnergyModule_GetEnergyState
                    {
                        energyType = energyType
                    })
                });
                return CommandProcessor.ExecuteCommand<EnergyState>(cmdBytes);
            }

	        /// <summary>
	        /// Returns the PriceDef the processor yields for the given EnergyType. No price is
	        /// computed on this side.
	        /// </summary>
	        [SharedCommand("Получить деф прайса на восстановление типа энергии")]
            public static PriceDef GetRestorePrice(EnergyType energyType)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -718360536, // EnergyModule_GetRestorePrice
                    CommandData = Serializer.Serialize(new EnergyModule_GetRestorePrice
                    {
                        energyType = energyType
                    })
                });
                return CommandProcessor.ExecuteCommand<PriceDef>(cmdBytes);
            }

	        /// <summary>
	        /// Sends the type and amount as given. A zero or negative amount is not rejected here.
	        /// </summary>
	        [SharedCommand("Потратить энергию")]
            public static void Spend(EnergyType energyType, int amount)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1437238906, // EnergyModule_Spend
                    CommandData = Serializer.Serialize(new EnergyModule_Spend
                    {
                        energyType = energyType,
                        amount = amount
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// The caller supplies the time as a long. This code reads no clock, so the value sent
	        /// is exactly the one passed in.
	        /// </summary>
	        [SharedCommand("Восстановить энергию")]
            public static void BuyFullEnergy(EnergyType energyType, long time)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1433501956, // EnergyModule_BuyFullEnergy
                    CommandData = Serializer.Serialize(new EnergyModule_BuyFullEnergy
                    {
                        energyType = energyType,
                        time = time
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Has the same parameters and payload shape as BuyFullEnergy. Only the payload type
	        /// and CommandId -1784688106 set the two apart.
	        /// </summary>
	        [SharedCommand("Восстановить энергию полностью")]
            public static void SetFullEnergy(EnergyType energyType, long time)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1784688106, // EnergyModule_SetFullEnergy
                    CommandData = Serializer.Serialize(new EnergyModule_SetFullEnergy
                    {
                        energyType = energyType,
                        time = time
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Experience and level commands. All of them carry a single int.
        /// </summary>
        public class ExperienceModule
        {
            /// <summary>
            /// delta is sent as given. A negative value is not turned away here.
            /// </summary>
            [SharedCommand("")]
            public static void AddExperience(int delta)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 434545421, // ExperienceModule_AddExperience
                    CommandData = Serializer.Serialize(new ExperienceModule_AddExperience
                    {
                        delta = delta
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends the target level directly, with no link to experience on this side.
	        /// </summary>
	        [SharedCommand("Выставить уровень и опыт - используется только для дебага, удалить потом! Исключтельно для дебага!!!")]
            public static void SetLevel(int level)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1979726792, // ExperienceModule_SetLevel
                    CommandData = Serializer.Serialize(new ExperienceModule_SetLevel
                    {
                        level = level
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends the level whose reward was taken. Calling it twice with the same level sends
	        /// the same payload twice; the client does no deduplication.
	        /// </summary>
	        [SharedCommand("Отметить что забрали награду за уровень")]
            public static void LevelClaimed(int level)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 261905961, // ExperienceModule_LevelClaimed
                    CommandData = Serializer.Serialize(new ExperienceModule_LevelClaimed
                    {
                        level = level
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// League commands. ClaimRewards shares its name with DailyRewardModule.ClaimRewards but
        /// has its own payload type, CommandId and PirateBoxResult return.
        /// </summary>
        public class LeaguesModule
        {
            /// <summary>
            /// The whole SeasonEndInfo object is serialized into the payload. The PirateBoxResult
            /// comes back through ExecuteCommand&lt;PirateBoxResult&gt;.
            /// </summary>
            [SharedCommand("")]
            public static PirateBoxResult ClaimRewards(SeasonEndInfo seasonEndInfo)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -795950117, // LeaguesModule_ClaimRewards
                    CommandData = Serializer.Serialize(new LeaguesModule_ClaimRewards
                    {
                        seasonEndInfo = seasonEndInfo
                    })
                });
                return CommandProcessor.ExecuteCommand<PirateBoxResult>(cmdBytes);
            }

	        /// <summary>
	        /// Takes the score as a long, wider than the int fields most other commands use. It is
	        /// copied across without narrowing.
	        /// </summary>
	        [SharedCommand("")]
            public static void ScoreSL(long score)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1034901669, // LeaguesModule_ScoreSL
                    CommandData = Serializer.Serialize(new LeaguesModule_ScoreSL
                    {
                        score = score
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Commands keyed by string ids.
        /// </summary>
        public class LockerModule
        {
            /// <summary>
            /// Passes the premium id through unchanged.
            /// </summary>
            [SharedCommand("")]
            public static void UnlockByPremium(string premiumId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 794694597, // LockerModule_UnlockByPremium
                    CommandData = Serializer.Serialize(new LockerModule_UnlockByPremium
                    {
                        premiumId = premiumId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends the submarine id as a string, unlike the int serial ids used by
	        /// SubmarinesModule.
	        /// </summary>
	        [SharedCommand("")]
            public static void OnSubmarineShown(string submarineId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 2086701554, // LockerModule_OnSubmarineShown
                    CommandData = Serializer.Serialize(new LockerModule_OnSubmarineShown
                    {
                        submarineId = submarineId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Holds a single login-time command.
        /// </summary>
        public class MigrationModule
        {
            /// <summary>
            /// Sends an empty payload. Nothing about the user is attached here, so any
            /// identification happens outside this call.
            /// </summary>
            [SharedCommand("")]
            public static void OnUserLogin()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 123786076, // MigrationModule_OnUserLogin
                    CommandData = Serializer.Serialize(new MigrationModule_OnUserLogin
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Holds a single purchase command.
        /// </summary>
        public class MoneyModule
        {
		    /// <summary>
		    /// Sends only the packet id. Price and currency are not parameters, so the client does
		    /// not state them.
		    /// </summary>
		    [SharedCommand("")]
            public static void BuyMoneyPacket(string packetId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1320644514, // MoneyModule_BuyMoneyPacket
                    CommandData = Serializer.Serialize(new MoneyModule_BuyMoneyPacket
                    {
                        packetId = packetId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Three commands with no results. Two of them send empty payloads.
        /// </summary>
        public class MyTestModuleLogic
        {
            /// <summary>
            /// Empty payload: the command is identified only by CommandId 1555876551.
            /// </summary>
            [SharedCommand("")]
            public static void IncrementMoney()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1555876551, // MyTestModuleLogic_IncrementMoney
                    CommandData = Serializer.Serialize(new MyTestModuleLogic_IncrementMoney
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Empty payload, told apart from IncrementMoney only by CommandId -1644153916.
	        /// </summary>
	        [SharedCommand("")]
            public static void AnotherTestCommand()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1644153916, // MyTestModuleLogic_AnotherTestCommand
                    CommandData = Serializer.Serialize(new MyTestModuleLogic_AnotherTestCommand
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends a single string id, copied into the payload unchecked.
	        /// </summary>
	        [SharedCommand("")]
            public static void AddByDefinition(string id)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1424647763, // MyTestModuleLogic_AddByDefinition
                    CommandData = Serializer.Serialize(new MyTestModuleLogic_AddByDefinition
                    {
                        id = id
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Perk commands. ChoosePerk names a submarine by int serialId, while LevelUp passes a
        /// whole SubmarineItem.
        /// </summary>
        public class PerksModule
        {
            /// <summary>
            /// serialId picks the submarine and perk is the chosen option's string. Both are sent
            /// without checking the perk against any list here.
            /// </summary>
            [SharedCommand("Выбрать перк из предоставленных вариантов")]
            public static void ChoosePerk(int serialId, string perk)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1972793771, // PerksModule_ChoosePerk
                    CommandData = Serializer.Serialize(new PerksModule_ChoosePerk
                    {
                        serialId = serialId,
                        perk = perk
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// The whole SubmarineItem is serialized with the level. The item's full state at call
	        /// time is sent, not just an id.
	        /// </summary>
	        [SharedCommand("Проверка получения перка по уровню, если перки есть, срабатывает триггер")]
            public static void LevelUp(SubmarineItem item, int level)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 366367279, // PerksModule_LevelUp
                    CommandData = Serializer.Serialize(new PerksModule_LevelUp
                    {
                        item = item,
                        level = level
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Holds a single command that replaces a whole profile.
        /// </summary>
        public class PlanetCommanderStateLogic
        {
            /// <summary>
            /// The entire LegacyUserProfile is serialized into the payload, so the payload grows
            /// with the profile's contents.
            /// </summary>
            [SharedCommand("")]
            public static void SetState(LegacyUserProfile newState)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 2111064589, // PlanetCommanderStateLogic_SetState
                    CommandData = Serializer.Serialize(new PlanetCommanderStateLogic_SetState
                    {
                        newState = newState
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Player profile commands: avatar, name, time zone and login markers. Most carry one value
        /// or none.
        /// </summary>
        public class PlayerIdentity
        {
            /// <summary>
            /// Sends the avatar id string only.
            /// </summary>
            [SharedCommand("")]
            public static void EquipAvatar(string avatarId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -653780632, // PlayerIdentity_EquipAvatar
                    CommandData = Serializer.Serialize(new PlayerIdentity_EquipAvatar
                    {
                        avatarId = avatarId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Takes no arguments and sends an empty payload. Nothing is computed on this side.
	        /// </summary>
	        [SharedCommand("")]
            public static void GenerateSecret()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 836257653, // PlayerIdentity_GenerateSecret
                    CommandData = Serializer.Serialize(new PlayerIdentity_GenerateSecret
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// No time argument is taken, so the client sends no timestamp of its own.
	        /// </summary>
	        [SharedCommand("")]
            public static void SetFirstLoginTime()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 150055430, // PlayerIdentity_SetFirstLoginTime
                    CommandData = Serializer.Serialize(new PlayerIdentity_SetFirstLoginTime
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Passes the time zone as a plain int with no range check.
	        /// </summary>
	        [SharedCommand("")]
            public static void SetTimeZone(int timezone)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1312145027, // PlayerIdentity_SetTimeZone
                    CommandData = Serializer.Serialize(new PlayerIdentity_SetTimeZone
                    {
                        timezone = timezone
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends the name unchanged. No trimming or length check happens here.
	        /// </summary>
	        [SharedCommand("")]
            public static void SetPlayerName(string name)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1686338708, // PlayerIdentity_SetPlayerName
                    CommandData = Serializer.Serialize(new PlayerIdentity_SetPlayerName
                    {
                        name = name
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Has the same single name field as SetPlayerName and ResetUserSocialName. Only the
	        /// payload type and CommandId -2132020053 tell the three apart.
	        /// </summary>
	        [SharedCommand("")]
            public static void SetSocialNetworkNameSL(string name)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -2132020053, // PlayerIdentity_SetSocialNetworkNameSL
                    CommandData = Serializer.Serialize(new PlayerIdentity_SetSocialNetworkNameSL
                    {
                        name = name
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Takes a name string just like SetSocialNetworkNameSL, but sends it under CommandId
	        /// 157505951.
	        /// </summary>
	        [SharedCommand("")]
            public static void ResetUserSocialName(string name)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 157505951, // PlayerIdentity_ResetUserSocialName
                    CommandData = Serializer.Serialize(new PlayerIdentity_ResetUserSocialName
                    {
                        name = name
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Title commands: clear the current title, or set one by id.
        /// </summary>
        public class PlayerTitlesModule
        {
            /// <summary>
            /// Sends an empty payload. No title id is needed to clear the current one.
            /// </summary>
            [SharedCommand("")]
            public static void RemoveCurrentTitle()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 733434146, // PlayerTitlesModule_RemoveCurrentTitle
                    CommandData = Serializer.Serialize(new PlayerTitlesModule_RemoveCurrentTitle
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends the title id unchecked.
	        /// </summary>
	        [SharedCommand("")]
            public static void SetTitle(string id)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 185069323, // PlayerTitlesModule_SetTitle
                    CommandData = Serializer.Serialize(new PlayerTitlesModule_SetTitle
                    {
                        id = id
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Purchase commands for the premium shop.
        /// </summary>
        public class PremiumShopModule
        {
            /// <summary>
            /// Copies the developerPayload string into the command unchanged.
            /// </summary>
            [SharedCommand("")]
            public static void SetDeveloperPayload(string developerPayload)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1906261939, // PremiumShopModule_SetDeveloperPayload
                    CommandData = Serializer.Serialize(new PremiumShopModule_SetDeveloperPayload
                    {
                        developerPayload = developerPayload
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends the sku id together with the whole UnityPurchaseReceipt object, serialized as
	        /// part of the payload.
	        /// </summary>
	        [SharedCommand("")]
            public static void ClaimItem(string skuId, UnityPurchaseReceipt receipt)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1201249400, // PremiumShopModule_ClaimItem
                    CommandData = Serializer.Serialize(new PremiumShopModule_ClaimItem
                    {
                        skuId = skuId,
                        receipt = receipt
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Holds the promo code command.
        /// </summary>
        public class PromoModule
        {
            /// <summary>
            /// Sends three strings, promocode, function and parameter, side by side. None of them
            /// is parsed or checked here.
            /// </summary>
            [SharedCommand("")]
            public static void UsePromo(string promocode, string function, string parameter)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1040763236, // PromoModule_UsePromo
                    CommandData = Serializer.Serialize(new PromoModule_UsePromo
                    {
                        promocode = promocode,
                        function = function,
                        parameter = parameter
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Holds a single event command.
        /// </summary>
        public class QuestEventsModule
        {
            /// <summary>
            /// Sends an empty payload; the command is identified only by CommandId -628731018.
            /// </summary>
            [SharedCommand("")]
            public static void UpdateEvent()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -628731018, // QuestEventsModule_UpdateEvent
                    CommandData = Serializer.Serialize(new QuestEventsModule_UpdateEvent
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Quest commands that address quests either by type string or by id string.
        /// </summary>
        public class QuestModule
        {
            /// <summary>
            /// Targets quests by a type string and adds increment. A single call sends one payload
            /// regardless of how many quests match that type.
            /// </summary>
            [SharedCommand("")]
            public static void IncrementQuestByTypeSL(string questType, int increment)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1393022317, // QuestModule_IncrementQuestByTypeSL
                    CommandData = Serializer.Serialize(new QuestModule_IncrementQuestByTypeSL
                    {
                        questType = questType,
                        increment = increment
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Targets one quest by id and adds delta. A negative delta is not rejected here.
	        /// </summary>
	        [SharedCommand("")]
            public static void IncrementQuestById(string questId, int delta)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -804880763, // QuestModule_IncrementQuestById
                    CommandData = Serializer.Serialize(new QuestModule_IncrementQuestById
                    {
                        questId = questId,
                        delta = delta
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// doubleRevenue is a bool flag in the same payload. Only true or false can be sent,
	        /// not an arbitrary multiplier.
	        /// </summary>
	        [SharedCommand("")]
            public static void GiveQuestRevenue(string questId, bool doubleRevenue)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1035387044, // QuestModule_GiveQuestRevenue
                    CommandData = Serializer.Serialize(new QuestModule_GiveQuestRevenue
                    {
                        questId = questId,
                        doubleRevenue = doubleRevenue
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends an empty payload. The client supplies no timestamp.
	        /// </summary>
	        [SharedCommand("")]
            public static void SetAdsRevenueX2TimeStamp()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1190079949, // QuestModule_SetAdsRevenueX2TimeStamp
                    CommandData = Serializer.Serialize(new QuestModule_SetAdsRevenueX2TimeStamp
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends the quest id to reroll. The result is discarded.
	        /// </summary>
	        [SharedCommand("")]
            public static void RerollQuest(string questId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1294315259, // QuestModule_RerollQuest
                    CommandData = Serializer.Serialize(new QuestModule_RerollQuest
                    {
                        questId = questId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends a single id string under CommandId 1540732612.
	        /// </summary>
	        [SharedCommand("")]
            public static void QuestWatchAds(string id)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1540732612, // QuestModule_QuestWatchAds
                    CommandData = Serializer.Serialize(new QuestModule_QuestWatchAds
                    {
                        id = id
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Commands for the rate-the-game prompt.
        /// </summary>
        public class RateGameModule
        {
            /// <summary>
            /// Sends the caller's totalMatches count as given.
            /// </summary>
            [SharedCommand("")]
            public static void RateGameLater(int totalMatches)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1345014553, // RateGameModule_RateGameLater
                    CommandData = Serializer.Serialize(new RateGameModule_RateGameLater
                    {
                        totalMatches = totalMatches
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends an empty payload with no arguments.
	        /// </summary>
	        [SharedCommand("")]
            public static void NeverRateGame()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 795395110, // RateGameModule_NeverRateGame
                    CommandData = Serializer.Serialize(new RateGameModule_NeverRateGame
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Roulette event commands, both with empty payloads.
        /// </summary>
        public class RouletteEventsModule
        {
            /// <summary>
            /// Shares its name with SubmarinesModule.SetAdsTimeStamp, but uses CommandId 805482122
            /// instead of 1202190948. The class used decides which command is sent.
            /// </summary>
            [SharedCommand("")]
            public static void SetAdsTimeStamp()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 805482122, // RouletteEventsModule_SetAdsTimeStamp
                    CommandData = Serializer.Serialize(new RouletteEventsModule_SetAdsTimeStamp
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends an empty payload. No season is named by the caller.
	        /// </summary>
	        [SharedCommand("")]
            public static void StartSeason()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 2057004258, // RouletteEventsModule_StartSeason
                    CommandData = Serializer.Serialize(new RouletteEventsModule_StartSeason
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Roulette commands. AddKeys returns an int, and both box methods return a
        /// PirateBoxResult.
        /// </summary>
        public class RouletteModule
        {
            /// <summary>
            /// amount, source and itemId are copied as given. The int result comes back through
            /// ExecuteCommand&lt;int&gt;.
            /// </summary>
            [SharedCommand("")]
            public static int AddKeys(int amount, string source, string itemId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -111497634, // RouletteModule_AddKeys
                    CommandData = Serializer.Serialize(new RouletteModule_AddKeys
                    {
                        amount = amount,
                        source = source,
                        itemId = itemId
                    })
                });
                return CommandProcessor.ExecuteCommand<int>(cmdBytes);
            }

	        /// <summary>
	        /// free is a bool flag in the payload. The PirateBoxResult is whatever the processor
	        /// yields.
	        /// </summary>
	        [SharedCommand("")]
            public static PirateBoxResult OpenBox(string boxId, bool free)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -274411945, // RouletteModule_OpenBox
                    CommandData = Serializer.Serialize(new RouletteModule_OpenBox
                    {
                        boxId = boxId,
                        free = free
                    })
                });
                return CommandProcessor.ExecuteCommand<PirateBoxResult>(cmdBytes);
            }

	        /// <summary>
	        /// Same box id as OpenBox, but with a type string in place of the free flag, under a
	        /// separate payload type and id.
	        /// </summary>
	        [SharedCommand("")]
            public static PirateBoxResult OpenBoxTyped(string boxId, string type)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 369302223, // RouletteModule_OpenBoxTyped
                    CommandData = Serializer.Serialize(new RouletteModule_OpenBoxTyped
                    {
                        boxId = boxId,
                        type = type
                    })
                });
                return CommandProcessor.ExecuteCommand<PirateBoxResult>(cmdBytes);
            }
        }
        /// <summary>
        /// Commands for special offers.
        /// </summary>
        public class SubmarineSpecialOffersModule
        {
            /// <summary>
            /// Sends the offer type as a string.
            /// </summary>
            [SharedCommand("")]
            public static void UnlockOfferType(string type)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1644847343, // SubmarineSpecialOffersModule_UnlockOfferType
                    CommandData = Serializer.Serialize(new SubmarineSpecialOffersModule_UnlockOfferType
                    {
                        type = type
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// The method name is kept exactly as spelled, because callers refer to it by that
	        /// name; its payload type and id comment use the same spelling.
	        /// </summary>
	        [SharedCommand("")]
            public static void AddLagueOffer()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1330889007, // SubmarineSpecialOffersModule_AddLagueOffer
                    CommandData = Serializer.Serialize(new SubmarineSpecialOffersModule_AddLagueOffer
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends an empty payload with no arguments.
	        /// </summary>
	        [SharedCommand("")]
            public static void UpdateOffers()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 54739252, // SubmarineSpecialOffersModule_UpdateOffers
                    CommandData = Serializer.Serialize(new SubmarineSpecialOffersModule_UpdateOffers
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }

        /// <summary>
        /// Holds a single storage removal command.
        /// </summary>
        public class StorageModule
        {
            /// <summary>
            /// Sends the item's int serialId and returns the int the processor yields.
            /// </summary>
            [SharedCommand("тест")]
            public static int RemoveItem(int serialId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1888177245, // StorageModule_RemoveItem
                    CommandData = Serializer.Serialize(new StorageModule_RemoveItem
                    {
                        serialId = serialId
                    })
                });
                return CommandProcessor.ExecuteCommand<int>(cmdBytes);
            }
        }
        /// <summary>
        /// Holds a single shop purchase command.
        /// </summary>
        public class SubmarinePremiumShopModule
        {
            /// <summary>
            /// Sends only the premium item id. No price or currency is stated by the client.
            /// </summary>
            [SharedCommand("")]
            public static void BuyPremiumItemForHard(string premiumItemId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1409959148, // SubmarinePremiumShopModule_BuyPremiumItemForHard
                    CommandData = Serializer.Serialize(new SubmarinePremiumShopModule_BuyPremiumItemForHard
                    {
                        premiumItemId = premiumItemId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Holds a single event reward command.
        /// </summary>
        public class SubmarineQuestEvents
        {
            /// <summary>
            /// Sends an empty payload. No event is named by the caller.
            /// </summary>
            [SharedCommand("Отметить что забрали награду за евент")]
            public static void EventRewardClaimed()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1629129121, // SubmarineQuestEvents_EventRewardClaimed
                    CommandData = Serializer.Serialize(new SubmarineQuestEvents_EventRewardClaimed
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Upgrade commands. TryUpgrade takes the part as a SubmarineBlueprintType, and the four
        /// per-part methods fix it through their payload type instead. TryRefundBlueprints sends a
        /// cost with a blueprint amount.
        /// </summary>
        public class SubmarineUpgradesModule
        {
            /// <summary>
            /// One command for any part: the type, slotIndex and blueprintsCount all go into one
            /// payload. It is separate from the per-part commands that follow.
            /// </summary>
            [SharedCommand("Пробуем прокачать указанный тип токена лодки в указанном слоте")]
            public static void TryUpgrade(SubmarineBlueprintType submarineUpgradeType, int slotIndex, int blueprintsCount)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1315011981, // SubmarineUpgradesModule_TryUpgrade
                    CommandData = Serializer.Serialize(new SubmarineUpgradesModule_TryUpgrade
                    {
                        submarineUpgradeType = submarineUpgradeType,
                        slotIndex = slotIndex,
                        blueprintsCount = blueprintsCount
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// The hull variant has no type parameter, so only slotIndex and blueprintsCount are
	        /// sent, under CommandId 501738852.
	        /// </summary>
	        [SharedCommand("")]
            public static void TryUpgradeHull(int slotIndex, int blueprintsCount)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 501738852, // SubmarineUpgradesModule_TryUpgradeHull
                    CommandData = Serializer.Serialize(new SubmarineUpgradesModule_TryUpgradeHull
                    {
                        slotIndex = slotIndex,
                        blueprintsCount = blueprintsCount
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Engine variant with the same two fields as the hull one, under CommandId -919200625.
	        /// </summary>
	        [SharedCommand("")]
            public static void TryUpgradeEngine(int slotIndex, int blueprintsCount)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -919200625, // SubmarineUpgradesModule_TryUpgradeEngine
                    CommandData = Serializer.Serialize(new SubmarineUpgradesModule_TryUpgradeEngine
                    {
                        slotIndex = slotIndex,
                        blueprintsCount = blueprintsCount
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Main weapon variant, under CommandId 1364393475.
	        /// </summary>
	        [SharedCommand("")]
            public static void TryUpgradeMainWeapon(int slotIndex, int blueprintsCount)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1364393475, // SubmarineUpgradesModule_TryUpgradeMainWeapon
                    CommandData = Serializer.Serialize(new SubmarineUpgradesModule_TryUpgradeMainWeapon
                    {
                        slotIndex = slotIndex,
                        blueprintsCount = blueprintsCount
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Second weapon variant, under CommandId -563787978.
	        /// </summary>
	        [SharedCommand("")]
            public static void TryUpgradeSecondWeapon(int slotIndex, int blueprintsCount)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -563787978, // SubmarineUpgradesModule_TryUpgradeSecondWeapon
                    CommandData = Serializer.Serialize(new SubmarineUpgradesModule_TryUpgradeSecondWeapon
                    {
                        slotIndex = slotIndex,
                        blueprintsCount = blueprintsCount
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends five values together: a MoneyType with costAmount, and the blueprint type,
	        /// tier and amount. They are copied one-to-one with no arithmetic here.
	        /// </summary>
	        [SharedCommand("")]
            public static void TryRefundBlueprints(MoneyType costType, int costAmount, SubmarineBlueprintType bpType, int submarineTier, int blueprintsAmount)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1516114807, // SubmarineUpgradesModule_TryRefundBlueprints
                    CommandData = Serializer.Serialize(new SubmarineUpgradesModule_TryRefundBlueprints
                    {
                        costType = costType,
                        costAmount = costAmount,
                        bpType = bpType,
                        submarineTier = submarineTier,
                        blueprintsAmount = blueprintsAmount
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Commands for owning, placing and choosing submarines. Stored submarines are named by int
        /// serialId, slots by int slotIndex, and purchases by the string id of a submarine
        /// definition.
        /// </summary>
        public class SubmarinesModule
        {
            /// <summary>
            /// Sends the submarine's serialId and returns the ChestsRewardDef the processor yields.
            /// </summary>
            [SharedCommand("Получить ежедневную награду за первый бой лодки")]
            public static ChestsRewardDef ClaimSubmarineDailyBonus(int serialId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -754503661, // SubmarinesModule_ClaimSubmarineDailyBonus
                    CommandData = Serializer.Serialize(new SubmarinesModule_ClaimSubmarineDailyBonus
                    {
                        serialId = serialId
                    })
                });
                return CommandProcessor.ExecuteCommand<ChestsRewardDef>(cmdBytes);
            }

	        /// <summary>
	        /// Buys by definition id and returns an int through ExecuteCommand&lt;int&gt;.
	        /// </summary>
	        [SharedCommand("Купить подлодку по id дефа подлодки со страницы Submarines")]
            public static int BuySubmarine(string submarineDefId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -334264961, // SubmarinesModule_BuySubmarine
                    CommandData = Serializer.Serialize(new SubmarinesModule_BuySubmarine
                    {
                        submarineDefId = submarineDefId
                    })
                });
                return CommandProcessor.ExecuteCommand<int>(cmdBytes);
            }

	        /// <summary>
	        /// Both serialId and slotIndex are sent as given. Neither is checked against the
	        /// storage or slot count here.
	        /// </summary>
	        [SharedCommand("Поставить подлодку с номером serialId со склада в слот с индексом slotIndex")]
            public static void EquipSubmarine(int serialId, int slotIndex)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1295096198, // SubmarinesModule_EquipSubmarine
                    CommandData = Serializer.Serialize(new SubmarinesModule_EquipSubmarine
                    {
                        serialId = serialId,
                        slotIndex = slotIndex
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Buy and equip travel as one command carrying both the definition id and the slot.
	        /// This is not a BuySubmarine call followed by an EquipSubmarine call.
	        /// </summary>
	        [SharedCommand("Купить подлодку по id дефа подлодки и вставить ее в слот slotIndex")]
            public static void BuyAndEquipSubmarine(string submarineDefId, int slotIndex)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1513177752, // SubmarinesModule_BuyAndEquipSubmarine
                    CommandData = Serializer.Serialize(new SubmarinesModule_BuyAndEquipSubmarine
                    {
                        submarineDefId = submarineDefId,
                        slotIndex = slotIndex
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends only the serialId. Any slot the submarine occupies is not passed by the
	        /// caller.
	        /// </summary>
	        [SharedCommand("Выбрать одну из подлодок для боя. Подлодка должна быть в одном из слотов, а не на складе")]
            public static void SetActiveSubmarine(int serialId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 477725297, // SubmarinesModule_SetActiveSubmarine
                    CommandData = Serializer.Serialize(new SubmarinesModule_SetActiveSubmarine
                    {
                        serialId = serialId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends the serialId to sell. The client checks nothing about where the submarine is.
	        /// </summary>
	        [SharedCommand("Продать подлодку с заданным serialId. Можно продать как из слота, так и со склада. Нельзя продать активную подлодку из слота.")]
            public static void SaleSubmarine(int serialId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1756024983, // SubmarinesModule_SaleSubmarine
                    CommandData = Serializer.Serialize(new SubmarinesModule_SaleSubmarine
                    {
                        serialId = serialId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends an empty payload. The caller does not choose which slot is bought.
	        /// </summary>
	        [SharedCommand("Покупка следующего свободного слота")]
            public static void BuyNextSlot()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1485352457, // SubmarinesModule_BuyNextSlot
                    CommandData = Serializer.Serialize(new SubmarinesModule_BuyNextSlot
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Takes a slotIndex rather than a serialId, so the submarine is addressed by its
	        /// position.
	        /// </summary>
	        [SharedCommand("Пересчитать уровень износа подлодки")]
            public static void RecalcFatigue(int slotIndex)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 932421631, // SubmarinesModule_RecalcFatigue
                    CommandData = Serializer.Serialize(new SubmarinesModule_RecalcFatigue
                    {
                        slotIndex = slotIndex
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Takes no arguments, so the caller names neither a submarine nor an amount.
	        /// </summary>
	        [SharedCommand("Начиление износа активной лодке после боя")]
            public static void AddFatigue()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -856534164, // SubmarinesModule_AddFatigue
                    CommandData = Serializer.Serialize(new SubmarinesModule_AddFatigue
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// isFree is a bool flag sent with the slotIndex. The client does not charge or check
	        /// money here.
	        /// </summary>
	        [SharedCommand("Снятие износа за деньги")]
            public static void ResetFatigue(int slotIndex, bool isFree)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 854439292, // SubmarinesModule_ResetFatigue
                    CommandData = Serializer.Serialize(new SubmarinesModule_ResetFatigue
                    {
                        slotIndex = slotIndex,
                        isFree = isFree
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends an empty payload. No timestamp comes from the client.
	        /// </summary>
	        [SharedCommand("Время снятия износа лодки за просмотр рекламы")]
            public static void SetAdsTimeStamp()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1202190948, // SubmarinesModule_SetAdsTimeStamp
                    CommandData = Serializer.Serialize(new SubmarinesModule_SetAdsTimeStamp
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// One of the few commands returning bool, read through ExecuteCommand&lt;bool&gt;.
	        /// </summary>
	        [SharedCommand("Buy paid respawn")]
            public static bool BuyPaidRespawn()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -356056370, // SubmarinesModule_BuyPaidRespawn
                    CommandData = Serializer.Serialize(new SubmarinesModule_BuyPaidRespawn
                    {

                    })
                });
                // Returns the processor's bool directly.
                return CommandProcessor.ExecuteCommand<bool>(cmdBytes);
            }

	        /// <summary>
	        /// Sends an empty payload. The client does not say which submarine comes next.
	        /// </summary>
	        [SharedCommand("Выбрать следующую подлодку как активную")]
            public static void NextSubmarine()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1135165799, // SubmarinesModule_NextSubmarine
                    CommandData = Serializer.Serialize(new SubmarinesModule_NextSubmarine
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Mirror of NextSubmarine with its own CommandId, -1552699221. The two differ only in
	        /// id and payload type.
	        /// </summary>
	        [SharedCommand("Выбрать предыдущую подлодку как активную")]
            public static void PrevSubmarine()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1552699221, // SubmarinesModule_PrevSubmarine
                    CommandData = Serializer.Serialize(new SubmarinesModule_PrevSubmarine
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
        /// <summary>
        /// Tutorial progress commands, carrying int step and chapter ids, a bool flag, or a
        /// tutorial type string.
        /// </summary>
        public class TutorialModule
        {
            /// <summary>
            /// Sends the step id as a plain int.
            /// </summary>
            [SharedCommand("")]
            public static void SetStep(int stepId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 1106822301, // TutorialModule_SetStep
                    CommandData = Serializer.Serialize(new TutorialModule_SetStep
                    {
                        stepId = stepId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends the chapter id as a plain int, separate from SetStep, so the two are set by
	        /// separate commands.
	        /// </summary>
	        [SharedCommand("")]
            public static void SetChapter(int chapterId)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -651404189, // TutorialModule_SetChapter
                    CommandData = Serializer.Serialize(new TutorialModule_SetChapter
                    {
                        chapterId = chapterId
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Sends an empty payload; there is no way to clear the state through this method.
	        /// </summary>
	        [SharedCommand("")]
            public static void SetFirstBattleFinished()
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 733511990, // TutorialModule_SetFirstBattleFinished
                    CommandData = Serializer.Serialize(new TutorialModule_SetFirstBattleFinished
                    {

                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Unlike SetFirstBattleFinished, this carries a bool, so it can send either true or
	        /// false.
	        /// </summary>
	        [SharedCommand("")]
            public static void SetIsFirstAfterBattleTutorial(bool value)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = 609014634, // TutorialModule_SetIsFirstAfterBattleTutorial
                    CommandData = Serializer.Serialize(new TutorialModule_SetIsFirstAfterBattleTutorial
                    {
                        value = value
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Names the tutorial by a type string, which is copied unchecked.
	        /// </summary>
	        [SharedCommand("")]
            public static void CompleteTutorialByIdSL(string tutorialType)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1516507999, // TutorialModule_CompleteTutorialByIdSL
                    CommandData = Serializer.Serialize(new TutorialModule_CompleteTutorialByIdSL
                    {
                        tutorialType = tutorialType
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }

	        /// <summary>
	        /// Counterpart of CompleteTutorialByIdSL, with the same string field and CommandId
	        /// -1545793833.
	        /// </summary>
	        [SharedCommand("")]
            public static void ResetTutorialByIdSL(string tutorialType)
            {
                var cmdBytes = Serializer.Serialize(new CommandContainer
                {
                    CommandId = -1545793833, // TutorialModule_ResetTutorialByIdSL
                    CommandData = Serializer.Serialize(new TutorialModule_ResetTutorialByIdSL
                    {
                        tutorialType = tutorialType
                    })
                });
                CommandProcessor.ExecuteCommand<object>(cmdBytes);
            }
        }
    }
}
