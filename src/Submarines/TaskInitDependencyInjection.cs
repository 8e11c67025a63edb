/*
 * Builds the game's dependency-injection container as one task step. It creates a Container and
 * publishes it through ContainerHolder, then registers plain singletons, Unity singletons,
 * scriptable objects and factory lambdas. The lambdas map interfaces, shared-logic modules and
 * definition collections onto other registrations. They run only when their type is resolved, so
 * what matters is that DefinitionsContainer, Definitions and ISharedLogic are resolvable by then,
 * not the order in which they are registered here. The one eager resolve builds PseudoSharedLogic
 * near the end, and OnComplete is called last.
 */
using BadWordFilter;
using DarkTonic.MasterAudio;
using Devdog.General;
using GoogleSpreadsheet;
using DraviBex.Chests;
using DraviBex.ChatClient;
using DraviBex.ClientConfig;
using DraviBex.Leagues;
using DraviBex.Localization;
using DraviBex.Log.Sources.log4net;
using DraviBex.PremiumShop;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Defs;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicBase;
using DraviBex.SharedLogicClient;
using DraviBex.TaskQueueLib;
using DraviBex.UI;
using DraviBex.Utils;
using PlayerProfile.Sources;
using S;
using ServerShared.PlayerProfile;
using UnityDI;

namespace Submarines
{
    public class TaskInitDependencyInjection : Task
    {
        /// <summary>
        /// Cached by the RequestQueue factory below; being static it outlives the container, so a
        /// second Run returns the instance that was built up against the first container.
        /// </summary>
        private static RequestQueue _requestQueue;
        /// <summary>
        /// Filled on the first PseudoDefinitions resolve from DefinitionsContainer.Defs; once
        /// non-null it is never re-read.
        /// </summary>
        private static PseudoDefinitions _pseudoDefinitions;

        /// <summary>
        /// Holds the PseudoSharedLogic created at the end of Run, which is also registered as an
        /// instance so resolves return this same object.
        /// </summary>
        private static PseudoSharedLogic _pseudoSharedLogic;


        public override void Run()
        {
            var container = new Container();
            container.IgnoreResolveErrors = true;
            // Assigned before any registration because many lambdas below resolve through
            // ContainerHolder.Container at call time rather than through the local variable; here
            // both refer to the same object.
            ContainerHolder.Container = container;

            container.RegisterSingleton<RequestQueue>();

            // ILocalization forwards to whatever LocalizationData resolves to, which the next line
            // binds to SubmarinesLocalizationData, so both names yield one shared instance.
            // Registering the forwarder first works because the lambda is not run until resolve.
            container.RegisterCustom<ILocalization>(() => ContainerHolder.Container.Resolve<LocalizationData>());
            container.RegisterSingleton<LocalizationData, SubmarinesLocalizationData>();
            container.RegisterUnitySingleton<CommandProcessor>();
            container.RegisterUnitySingleton<NetworkState>();

            // Each of these three factories reads the property at resolve time rather than
            // capturing a value now. The same SharedLogicDefs object is served under its declared
            // type, which is inferred from the lambda's return type, and under IGameDefinitions.
            container.RegisterCustom(() => container.Resolve<DefinitionsContainer>().SharedLogicDefs);
            container.RegisterCustom<IGameDefinitions>(() => container.Resolve<DefinitionsContainer>().SharedLogicDefs);
            container.RegisterCustom(() => container.Resolve<DefinitionsContainer>().LocalizationDefContainer
                .LocalizationDef);

            container.RegisterSingleton<LeaguesClient>();
            container.RegisterUnitySingleton<MasterAudio>();
            container.RegisterUnitySingleton<GraphicsController>();
            container.RegisterUnitySingleton<TutorialManager>();
            container.RegisterUnitySingleton<TutorialStarter>();
            container.RegisterUnitySingleton<PushNotificationsDispatcher>();
            container.RegisterUnitySingleton<AndroidNotifications>();
            container.RegisterUnitySingleton<GooglePlayLoginIntegration>();
            container.RegisterUnitySingleton<UpdateProvider>();
            container.RegisterUnitySingleton<PushNotificationsTracker>();
            container.RegisterUnitySingleton<FlurryIntegration>();
            container.RegisterUnitySingleton<GameAnalyticsSDK.GameAnalytics>();
            container.RegisterUnitySingleton<GameAnalyticsIntegration>();
            container.RegisterUnitySingleton<SharedTime>();
            container.RegisterUnitySingleton<Gui>();
            container.RegisterUnitySingleton<FPSCounter>();
            container.RegisterUnitySingleton<DefinitionsContainer>();
            container.RegisterUnitySingleton<RankIconsHolder>();
            container.RegisterUnitySingleton<BattleResults>();
            container.RegisterUnitySingleton<ServerMessagesHandler>();
            container.RegisterUnitySingleton<NotificationGui>();
            container.RegisterUnitySingleton<AdsManager>();
            container.RegisterUnitySingleton<ConfigureLogBehaviour>();
            container.RegisterUnitySingleton<SubmarinesChatClient>();
            container.RegisterUnitySingleton<ServerTiming>();
            container.RegisterUnitySingleton<InternetReachabilityVerifier>();
            container.RegisterUnitySingleton<StatisticTracker>();
            container.RegisterUnitySingleton<PlayerShipSlots>();
            container.RegisterUnitySingleton<BuffManager>();
            container.RegisterUnitySingleton<LevelSystem>();

            container.RegisterUnitySingleton<UOW_PremiumShop>();
            container.RegisterUnitySingleton<UOW_ShipConstructor>();

            container.RegisterUnitySingleton<GeneralSettingsManager>();
            container.RegisterUnitySingleton<TriggerManager>();
            container.RegisterUnitySingleton<InputManager>();
            container.RegisterUnitySingleton<PlayerManager>();

            container.RegisterUnitySingleton<SpritesDatabase>();

            container.RegisterUnitySingleton<DailyRewardGameApi>();
            container.RegisterUnitySingleton<LeaguesExampleGameInterface>();
            
            container.RegisterSingleton<PlayerProfileClient>();
            // Storage callbacks resolve to the PlayerProfileClient singleton registered just
            // above, so profile code and callback consumers share one object.
            container.RegisterCustom<IProfileStorageCallback>(() => ContainerHolder.Container.Resolve<PlayerProfileClient>());

            container.RegisterSingleton<SubmarinesPlayerProfileClient>();

            container.RegisterUnitySingleton<DebugDrawPlayerProfile>(null, false);

            // Config is later bound to this PlanetCommanderConfig registration.
            container.RegisterUnityScriptableObject<PlanetCommanderConfig>();
            container.RegisterUnityScriptableObject<TexturesDatabase>();

            container.RegisterUnitySingleton<VanityState>();
            container.RegisterUnitySingleton<SubmarineCustomizationBehaviour>();
            container.RegisterUnitySingleton<SubmarineCameraSwitcher>();
            container.RegisterUnitySingleton<ChestsRewardVisualizer>();

            container.RegisterUnitySingleton<SubmarinesPurchaser>();
            container.RegisterUnitySingleton<PurchaserSettings>();
            container.RegisterUnitySingleton<BadWordFilterAdapter>();

            // Interface-to-adapter forwards: consumers ask for IBadWordFilter,
            // IDailyRewardsConcreteGameInterface or ILeaguesConcreteGameInterface and receive the
            // Unity singleton registered above.
            container.RegisterCustom<IBadWordFilter>(() => ContainerHolder.Container.Resolve<BadWordFilterAdapter>());

            container.RegisterCustom<IDailyRewardsConcreteGameInterface>(() =>
                ContainerHolder.Container.Resolve<DailyRewardGameApi>());
            container.RegisterCustom<ILeaguesConcreteGameInterface>(() =>
                ContainerHolder.Container.Resolve<LeaguesExampleGameInterface>());

            // Module factories call GetModule on the resolved ISharedLogic on every resolve, and
            // ISharedLogic is not registered in this method. These lambdas therefore work only
            // once ISharedLogic is resolvable, and they return whatever module the shared logic
            // holds at that moment.
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<LeaguesModule>());
            // Code that depends on the base Purchaser type gets the SubmarinesPurchaser singleton.
            container.RegisterCustom<Purchaser>(() => container.Resolve<SubmarinesPurchaser>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<PlanetCommanderStateLogic>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<MoneyModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<ExperienceModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<RewardsModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<DailyRewardsConcreteModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<SubmarinesModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<LockerModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<StorageModule>());
            // Definition collections are read off the resolved Definitions object at each resolve;
            // like ISharedLogic, Definitions has no registration in this method.
            container.RegisterCustom(() => container.Resolve<Definitions>().DailyRewardsDefs);
            container.RegisterCustom(() => container.Resolve<Definitions>().ChestsRewardDefs);
            container.RegisterCustom(() => container.Resolve<Definitions>().ChestsRewardDefDict);
            container.RegisterCustom(() => container.Resolve<Definitions>().PremiumPackDefs);
            container.RegisterCustom(() => container.Resolve<Definitions>().PremiumPackDefDict);
            container.RegisterCustom(() => container.Resolve<Definitions>().PremiumShopItemDefs);
            container.RegisterCustom(() => container.Resolve<Definitions>().PremiumShopItemDefDict);
            container.RegisterCustom(() => container.Resolve<Definitions>().PremiumShopClaimDefs);
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<SubmarineUpgradesModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<PerksModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<BlueprintModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<EnergyModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<TutorialModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<ConsumableModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<SubmarineSpecialOffersModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<SubmarineChestModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<SubmarineRouletteModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<RandomModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<QuestModule>());
            // SubmarineQuestEvents is exposed twice, under its own type here and under the
            // QuestEventsModule base type on the next line, and both ask the shared logic for the
            // same module.
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<SubmarineQuestEvents>());
            container.RegisterCustom<QuestEventsModule>(() => container.Resolve<ISharedLogic>().GetModule<SubmarineQuestEvents>());
            container.RegisterCustom(() => container.Resolve<Definitions>().QuestDefs);
            container.RegisterCustom(() => container.Resolve<Definitions>().QuestDefDict);
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<RouletteEventsModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<PremiumModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<SubmarinePremiumShopModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<BattleResultsModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<RateGameModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<SubmarineSettingsModule>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<PlayerIdentity>());
            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<PlayerTitlesModule>());

            container.RegisterSingleton<LordaraCrew.Scripts.Network.PhotonServerMessageHandler>();

            // Config resolves to the PlanetCommanderConfig scriptable object registered earlier.
            container.RegisterCustom<Config>(() => ContainerHolder.Container.Resolve<PlanetCommanderConfig>());

            // PropertyModule comes from the PseudoContext of the PseudoSharedLogic instance
            // registered further down. Resolving it before Run reaches that registration would not
            // find a PseudoSharedLogic.
            container.RegisterCustom(() => container.Resolve<PseudoSharedLogic>().PseudoContext.PropertyModule);

            container.RegisterCustom(() => container.Resolve<ISharedLogic>().GetModule<AchievementsModule>());
            // Lazy cache: the first resolve reads DefinitionsContainer.Defs and stores it in the
            // static field. Every later resolve, including in a later Run, returns that stored
            // object even if DefinitionsContainer changes.
            container.RegisterCustom<PseudoDefinitions>(() =>
            {
                if (_pseudoDefinitions == null)
                {
                    _pseudoDefinitions = ContainerHolder.Container.Resolve<DefinitionsContainer>().Defs;
                }

                return _pseudoDefinitions;
            });

            // Lazy cache: the first resolve creates a RequestQueue and calls BuildUp to inject its
            // dependencies into that existing object. Later resolves skip both steps and return
            // the stored instance.
            container.RegisterCustom<RequestQueue>(() =>
            {
                if (_requestQueue == null)
                {
                    _requestQueue = new RequestQueue();
                    ContainerHolder.Container.BuildUp(_requestQueue);
                }

                return _requestQueue;
            });
            
            // The one eager resolve in this method: resolving PseudoDefinitions runs the cached
            // factory above, which resolves the DefinitionsContainer Unity singleton and stores
            // its Defs. PseudoSharedLogic is then constructed from those definitions.
            _pseudoSharedLogic =
                new PseudoSharedLogic(null, container.Resolve<PseudoDefinitions>());
            // Registered as an instance so resolves of PseudoSharedLogic, such as the
            // PropertyModule factory above, return this exact object.
            ContainerHolder.Container.RegisterInstance(_pseudoSharedLogic);

            container.RegisterUnitySingleton<AbTesting>();

            // Completion is signalled only after every registration and the eager
            // PseudoSharedLogic build have run.
            OnComplete(this);
        }
    }
}
