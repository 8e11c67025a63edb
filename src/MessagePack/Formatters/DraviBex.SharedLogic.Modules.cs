/*
 * Declares one formatter per module type, each an empty sealed subclass of ContractlessFormatter.
 * Each listed type is written the way the contractless resolver writes it, while its members go
 * through the resolver the caller passes. Each subclass closes the generic type, which gives it
 * its own static inner formatter, fetched once per type.
 */
using DraviBex.SharedLogic.Modules;

namespace MessagePack.Formatters.DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// Like every class below, it adds no code, so editing ContractlessFormatter changes how all of
    /// them are written at once; one type written differently needs its own full
    /// IMessagePackFormatter here.
    /// </summary>
    public sealed class ItemClassFormatter : ContractlessFormatter<ItemClass> { }
    public sealed class OfferTypeFormatter : ContractlessFormatter<OfferType> { }
    public sealed class AchievementsModuleStateFormatter : ContractlessFormatter<AchievementsModuleState> { }
    public sealed class ChestsRewardDefFormatter : ContractlessFormatter<ChestsRewardDef> { }
    public sealed class BattleResultsModuleStateFormatter : ContractlessFormatter<BattleResultsModuleState> { }
    public sealed class ChestModuleStateFormatter : ContractlessFormatter<ChestModuleState> { }
    public sealed class ConsumableModuleStateFormatter : ContractlessFormatter<ConsumableModuleState> { }
    public sealed class DailyRewardStateFormatter : ContractlessFormatter<DailyRewardState> { }
    public sealed class ExperienceModuleStateFormatter : ContractlessFormatter<ExperienceModuleState> { }
    public sealed class LeaguesStateFormatter : ContractlessFormatter<LeaguesState> { }
    public sealed class MoneyModuleStateFormatter : ContractlessFormatter<MoneyModuleState> { }
    public sealed class MyTestModuleStateFormatter : ContractlessFormatter<MyTestModuleState> { }
    public sealed class PerksBySerialFormatter : ContractlessFormatter<PerksBySerial> { }
    public sealed class PerksModuleStateFormatter : ContractlessFormatter<PerksModuleState> { }
    public sealed class PlayerIdentityStateFormatter : ContractlessFormatter<PlayerIdentityState> { }
    public sealed class PlayerTitleStateFormatter : ContractlessFormatter<PlayerTitleState> { }
    public sealed class PlayerTitlesModuleStateFormatter : ContractlessFormatter<PlayerTitlesModuleState> { }
    public sealed class PremiumModuleStateFormatter : ContractlessFormatter<PremiumModuleState> { }
    public sealed class PremiumPackDefFormatter : ContractlessFormatter<PremiumPackDef> { }
    public sealed class PremiumShopModuleStateFormatter : ContractlessFormatter<PremiumShopModuleState> { }
    public sealed class PremiumShopStateFormatter : ContractlessFormatter<PremiumShopState> { }
    public sealed class QuestEventsStateFormatter : ContractlessFormatter<QuestEventsState> { }
    public sealed class RandomModuleStateFormatter : ContractlessFormatter<RandomModuleState> { }
    public sealed class RateGameStateFormatter : ContractlessFormatter<RateGameState> { }
    public sealed class RouletteModuleStateFormatter : ContractlessFormatter<RouletteModuleState> { }
    public sealed class SettingsModuleStateFormatter : ContractlessFormatter<SettingsModuleState> { }
    public sealed class SpecialOfferStateFormatter : ContractlessFormatter<SpecialOfferState> { }
    public sealed class SpecialOffersModuleStateFormatter : ContractlessFormatter<SpecialOffersModuleState> { }
    public sealed class StorageModuleStateFormatter : ContractlessFormatter<StorageModuleState> { }
    /// <summary>
    /// CompositeModuleState's members are formatted through the passed resolver, not through this
    /// class, so nested states get whatever formatter that resolver picks.
    /// </summary>
    public sealed class CompositeModuleStateFormatter : ContractlessFormatter<CompositeModuleState> { }
    public sealed class EmptyStateFormatter : ContractlessFormatter<EmptyState> { }
}
