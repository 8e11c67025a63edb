/*
 * Turns gameplay, economy, session and interface happenings into named analytics events. Each
 * public method builds a new string-to-string dictionary of parameters, raises the static OnEvent
 * with an event name and that dictionary, and then hands both to Log. Parameter values come from
 * services that are resolved lazily from the UnityDI container and cached in static fields, from
 * the Photon room's custom properties, and from PlayerController's static player state. A
 * StatisticTracker holds running counters such as matches, wins and purchases; some methods read a
 * counter into an event and then increment it, so the event reports the count before this
 * occurrence. A few methods also raise follow-up events, and most events carry the A/B experiment
 * group.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Submarines;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogic.ExperimentSystem;
using DraviBex.ServerShared;
using DraviBex.UI;
using DraviBex.SharedLogic;
using SubmarinesBattle;
using Assets.Scripts.Enums;

namespace Submarines
{
    public static partial class GameStatistics
    {
        /// <summary>
        /// Backing field for the AbTesting property. It stays null until the first read of that
        /// property resolves it from the container.
        /// </summary>
        private static AbTesting _abTesting;
        /// <summary>
        /// Backing field for StatisticTrackerLink. The tracker behind it supplies label values
        /// through GetLabel(key)._value and takes increments through AddStatisticValue.
        /// </summary>
        private static StatisticTracker _statisticTracker;

        private const bool EnableStatsLogs = false;

        /// <summary>
        /// Parameter names used as keys in the event dictionaries. Several of them, such as
        /// KEY_SESSION_NUMBER, KEY_MATCHES_TOTAL and KEY_WINS_PER_SESSION, are also passed to
        /// StatisticTracker as label names. The public ones can be referenced by code outside this
        /// class.
        /// </summary>
        public const string KEY_KILLS = "KILLS";
        public const string KEY_DEATHS = "DEATHS";
        public const string KEY_SUICIDES = "SUICIDES";
        public const string KEY_ASSIST = "ASSIST";
        public const string KEY_FINAL_BLOWS = "FINAL_BLOWS";
        private const string UNDEFINED = "undefined";
        public const string KEY_SESSIONS_TIME_TOTAL = "SESSIONS_TIME_TOTAL";
        private const string KEY_MATCH_SCORE = "MATCH_SCORE";
        private const string KEY_SHIP_ID = "SHIP_ID";
        private const string KEY_MAP_ID = "MAP_ID";
        public const string KEY_SESSION_NUMBER = "SESSION_NUMBER";
        private const string KEY_BOTS_PERCENT = "BOTS_PERCENT";
        private const string KEY_PLAYER_LEVEL = "PLAYER_LEVEL";
        private const string KEY_SHIP_LEVEL = "SHIP_LEVEL";
        private const string KEY_EMBLEM_ID = "EMBLEM_ID";
        private const string KEY_MODULES_COUNT = "MODULES_COUNT";
        private const string KEY_TORPEDOS_COUNT = "TORPEDOS_COUNT";
        private const string KEY_BATTLE_RESULT = "BATTLE_RESULT";
        private const string KEY_MATCH_TIME = "MATCH_TIME";
        private const string KEY_SHIP_REMAINS = "SHIP_REMAINS";
        private const string KEY_KILLS_TOTAL = "KILLS_TOTAL";
        private const string KEY_BATTLE_END_TYPE = "BATTLE_END_TYPE";
        private const string KEY_IS_PREMIUM = "IS_PREMIUM";
        private const string KEY_MODULES_USED = "MODULES_USED";
        private const string KEY_PROJECTILE_ID = "PROJECTILE_ID";
        private const string KEY_DISTANCE_TO_TARGET = "DISTANCE_TO_TARGET";
        private const string KEY_VICTIM_SHIP_ID = "VICTIM_SHIP_ID";
        private const string KEY_MATCH_ID = "MATCH_ID";
        private const string KEY_IS_BOT = "IS_BOT";
        private const string KEY_GAME_MODE = "GAME_MODE";
        public const string KEY_SESSION_TIME = "SESSION_TIME";
        public const string KEY_MODULE_ID = "MODULE_ID";
        private const string KEY_MODULES_REMAINING = "MODULES_REMAINING";
        private const string KEY_SHIP_HAS_STATUS = "SHIP_HAS_STATUS";
        private const string KEY_HP_PERCENT = "HP_PERCENT";
        private const string KEY_PLAYER_TEAM_SCORE = "PLAYER_TEAM_SCORE";
        private const string KEY_ENEMY_TEAM_SCORE = "ENEMY_TEAM_SCORE";
        public const string KEY_MATCH_NUMBER_PER_SESSION = "MATCH_NUMBER_PER_SESSION";
        private const string KEY_SOFT_GAINED = "SOFT_GAINED";
        public const string KEY_PTS_GAINED = "PTS_GAINED";
        public const string KEY_EXP_GAINED = "EXP_GAINED";
        private const string KEY_EXP_TO_LEVEL_UP = "EXP_TO_LEVEL_UP";
        private const string KEY_LAST_MENU = "LAST_MENU";
        private const string KEY_SOFT_BALANCE = "SOFT_BALANCE";
        private const string KEY_HARD_BALANCE = "HARD_BALANCE";
        private const string KEY_SAME_BOAT_PURCHASE = "SAME_BOAT_PURCHASE";
        private const string KEY_MAX_BOAT_WEST_ID = "MAX_BOAT_WEST_ID";
        private const string KEY_MAX_BOAT_EAST_ID = "MAX_BOAT_EAST_ID";
        /// <summary>
        /// Unlike its neighbours, this value keeps the KEY_ prefix, so the parameter is sent under
        /// the name "KEY_MAX_BOAT_TIER".
        /// </summary>
        private const string KEY_MAX_BOAT_TIER = "KEY_MAX_BOAT_TIER";
        public const string KEY_WINS_PER_SESSION = "WINS_PER_SESSION";
        public const string KEY_WINS_PERCENT_PER_SESSION = "WINS_PERCENT_PER_SESSION";
        public const string KEY_MATCHES_TOTAL = "MATCHES_TOTAL";
        public const string KEY_WINS_TOTAL = "WINS_TOTAL";
        private const string KEY_WINS_PERCENT_TOTAL = "WINS_PERCENT_TOTAL";
        public const string KEY_LEVEL_UPS_PER_SESSION = "LEVEL_UPS_PER_SESSION";
        public const string KEY_CONTENT_TYPE = "CONTENT_TYPE";
        public const string KEY_SOURCE_ID = "SOURCE_ID";
        public const string KEY_AMOUNT = "AMOUNT";
        public const string KEY_ID = "ID";
        private const string KEY_DROP_ID = "DROP_ID";
        public const string KEY_TARGET_ID = "TARGET_ID";
        private const string KEY_SHOP_TYPE = "SHOP_TYPE";
        private const string KEY_TIME = "TIME";
        private const string KEY_UPGRADE_TYPE = "UPGRADE_TYPE";
        private const string KEY_UPGRADE_LEVEL = "UPGRADE_LEVEL";
        private const string KEY_STEP_NUMBER = "STEP_NUMBER";
        private const string KEY_TYPE = "TYPE";
        private const string KEY_ID_PERK_A = "ID_PERK_A";
        private const string KEY_ID_PERK_B = "ID_PERK_B";
        private const string KEY_ID_PERK_CHOSEN = "ID_PERK_CHOSEN";
        private const string KEY_FIRST_PURCHASE = "FIRST_PURCHASE";
        private const string KEY_PURCHASES_COUNT = "PURCHASES_COUNT";
        private const string KEY_VIDEO_FINISHED = "VIDEO_FINISHED";
        private const string KEY_REASON = "REASON";
        public const string KEY_PRICE = "PRICE";
        public const string KEY_CURRENCY = "CURRENCY";
        public const string KEY_TRANSACTION_ID = "TRANSACTION_ID";
        public const string KEY_RECEIPT = "RECEIPT";
        private const string KEY_PLAYER_ACCURACY = "PLAYER_ACCURACY";
        private const string KEY_IS_ON_CAPTURE_POINT = "IS_ON_CAPTURE_POINT";
        private const string KEY_IS_ON_SPAWN_POINT = "IS_ON_SPAWN_POINT";
        private const string KEY_AUTOPILOT_ON = "AUTOPILOT_ON";
        private const string KEY_TO_PRESET = "TO_PRESET";
        private const string KEY_WEAPON_TYPE = "WEAPON_TYPE";
        private const string KEY_IS_IN_FIRING_SECTOR = "IS_IN_FIRING_SECTOR";
        private const string KEY_IS_TARGET_LOCKED = "IS_TARGET_LOCKED";
        private const string KEY_IS_WEAPON_RELOADING = "IS_WEAPON_RELOADING";
        private const string KEY_TIME_SINCE_SESSION_COMPLITE = "TIME_SINCE_SESSION_COMPLITE";
        private const string KEY_IN_BATTLE = "IN_BATTLE";
        private const string KEY_DAMAGE_DEALT = "DAMAGE_DEALT";
        private const string KEY_DAMAGE_TAKEN = "DAMAGE_TAKEN";
        public const string KEY_AUTOPILOT_TIME = "AUTOPILOT_TIME";
        public const string KEY_AIM_TIME = "AIM_TIME";
        private const string KEY_IS_AIMING = "IS_AIMING";
        private const string KEY_ACCURACY_MAIN = "ACCURACY_MAIN";
        private const string KEY_ACCURACY_AUX = "ACCURACY_AUX";
        /// <summary>
        /// Parameter name for the A/B split. The methods fill it with "ExperimentGroupB" when
        /// AbTesting.IsInExperimentGroup() returns true, and with "ExperimentGroupA" otherwise.
        /// </summary>
        private const string EXPERIMENT_GROUP = "EXPERIMENT_GROUP";
        public const string KEY_DAYS_SINCE_LAST_LOGIN = "DAYS_SINCE_LAST_LOGIN";

        /// <summary>
        /// Event names that are passed as the first argument to OnEvent and Log. Renaming a value
        /// changes the event name that subscribers receive.
        /// </summary>
        private const string ON_FIRE_BUTTON = "ON_FIRE_BUTTON";
        private const string ON_BATTLE_START = "ON_BATTLE_START";
        private const string ON_BATTLE_END = "ON_BATTLE_END";
        private const string ON_SHIP_SPAWN = "ON_SHIP_SPAWN";
        private const string ON_KILL_SOMEONE = "ON_KILL_SOMEONE";
        private const string ON_SHIP_DESTROYED = "ON_SHIP_DESTROYED";
        public const string ON_MODULE_USED_IN_BATTLE = "ON_MODULE_USED_IN_BATTLE";
        private const string ON_POINT_CAPTURED = "ON_POINT_CAPTURED";
        public const string ON_RECEIVE_REWARD_FOR_BATTLE = "ON_RECEIVE_REWARD_FOR_BATTLE";
        private const string ON_SESSION_COMPLITE = "ON_SESSION_COMPLITE";
        public const string ON_CURRENCY_GAIN = "ON_CURRENCY_GAIN";
        public const string ON_CURRENCY_SPENT = "ON_CURRENCY_SPENT";
        private const string ON_CHEST_OPEN = "ON_CHEST_OPEN";
        private const string ON_IN_APP_PURCHASE = "ON_IN_APP_PURCHASE";
        /// <summary>
        /// This value has no ON_ prefix, so subscribers receive the event as
        /// "VALIDATED_IN_APP_PURCHASE".
        /// </summary>
        public const string ON_VALIDATED_IN_APP_PURCHASE = "VALIDATED_IN_APP_PURCHASE";
        private const string ON_VIDEO_WATCH = "ON_VIDEO_WATCH";
        private const string ON_SHIP_UPGRADE = "ON_SHIP_UPGRADE";
        private const string ON_PERK_SELECT = "ON_PERK_SELECT";
        private const string ON_SHIP_PURCHASE = "ON_SHIP_PURCHASE";
        private const string ON_PREMIUM_SHOP_CLICK = "ON_PREMIUM_SHOP_CLICK";
        private const string ON_SHOP_ITEM_CLICK = "ON_SHOP_ITEM_CLICK";
        private const string ON_SCREEN_VIEW = "ON_SCREEN_VIEW";
        private const string ON_TUTORIAL_STEP_REGISTER = "ON_TUTORIAL_STEP_REGISTER";
        private const string ON_TIME_TO_LOAD_MENU = "ON_TIME_TO_LOAD_MENU";
        private const string ON_DISCONNECT = "ON_DISCONNECT";
        private const string ON_BATTLE_LEAVE = "ON_BATTLE_LEAVE";
        private const string ON_AUTOPILOT_BUTTON = "ON_AUTOPILOT_BUTTON";
        private const string ON_SESSION_CONTINUE = "ON_SESSION_CONTINUE";
        private const string ON_BATTLE_CONTINUE = "ON_BATTLE_CONTINUE";
        private const string ON_BRAWL_END = "ON_BRAWL_END";
        private const string ON_FIRST_GAME_LAUNCH = "ON_FIRST_GAME_LAUNCH";
        private const string ON_AGREEMENT_CLICK = "ON_AGREEMENT_CLICK";
        private const string ON_CAM_PRESET_CHANGED = "ON_CAM_PRESET_CHANGED";

        /// <summary>
        /// Starts with an empty handler, so every method can call OnEvent directly with no null
        /// check, even before anything subscribes. Handlers receive the same dictionary instance
        /// that Log reads right after, so any change a handler makes to it shows up in the logged
        /// output.
        /// </summary>
        public static event Action<string, Dictionary<string, string>> OnEvent = (e, d) => { };
        /// <summary>
        /// Starts with an empty handler for the same reason as OnEvent. It uses the PaymentAction
        /// signature below rather than a name-and-dictionary pair.
        /// </summary>
        public static event PaymentAction OnPayment = (productName, productId, quantity, price, currency, transactionId) => { };

        /// <summary>
        /// Carries one payment as separate typed values: the product name and id, the quantity, the
        /// price as a double, the currency code and the transaction id.
        /// </summary>
        public delegate void PaymentAction(string productName, string productId, int quantity, double price, string currency, string transactionId);

        /// <summary>
        /// Resolves the Gui from the UnityDI container on first read and caches it in _gui. Later
        /// reads return the cached instance without asking the container again. If Resolve yields
        /// null, the field stays null and the next read tries again. The purchase and video methods
        /// use it to read TopScreen, and the shop item method uses it to read the previous screen.
        /// </summary>
        private static Gui GuiLink
        {
            get
            {
                if (_gui == null)
                {
                    _gui = UnityDI.ContainerHolder.Container.Resolve<Gui>();
                }
                return _gui;
            }
        }

        /// <summary>
        /// Lazily resolves and caches the AbTesting service that decides the EXPERIMENT_GROUP
        /// value. It follows the same pattern as GuiLink.
        /// </summary>
        private static AbTesting AbTesting
        {
            get
            {
                if (_abTesting == null)
                {
                    _abTesting = UnityDI.ContainerHolder.Container.Resolve<AbTesting>();
                }
                return _abTesting;
            }
        }

        /// <summary>
        /// Lazily resolved tutorial state. OnBrawlEnd uses it to check whether the stage1 tutorial
        /// is complete.
        /// </summary>
        private static TutorialModule TutorialModuleLink
        {
            get
            {
                if (_tutorialModule == null)
                {
                    _tutorialModule = UnityDI.ContainerHolder.Container.Resolve<TutorialModule>();
                }
                return _tutorialModule;
            }
        }

        /// <summary>
        /// Lazily resolved definitions. OnShipPurchase uses it to look up each owned submarine's
        /// tier and faction through SubmarineDefDict.
        /// </summary>
        private static Definitions DefsLink
        {
            get
            {
                if (_defs == null)
                {
                    _defs = UnityDI.ContainerHolder.Container.Resolve<Definitions>();
                }
                return _defs;
            }
        }

        /// <summary>
        /// Lazily resolved counter store. Most events read the session number from it, and
        /// OnBattleStarted, OnBattleFinished, OnInAppPurchase and OnShipPurchase also write to it.
        /// </summary>
        private static StatisticTracker StatisticTrackerLink
        {
            get
            {
                if (_statisticTracker == null)
                {
                    _statisticTracker = UnityDI.ContainerHolder.Container.Resolve<StatisticTracker>();
                }
                return _statisticTracker;
            }
        }

        /// <summary>
        /// Lazily resolved submarine service. Callers use it for the active submarine, its level
        /// and the full owned list.
        /// </summary>
        private static SubmarinesModule SubmarineModuleLink
        {
            get
            {
                if (_submarinesModule == null)
                {
                    _submarinesModule = UnityDI.ContainerHolder.Container.Resolve<SubmarinesModule>();
                }
                return _submarinesModule;
            }
        }

        /// <summary>
        /// Lazily resolved game mode. GetMatchTime and OnPointCaptured cast it to a concrete mode
        /// type, and the battle-end methods read team scores from it. Once cached, this class keeps
        /// using the same instance on later calls.
        /// </summary>
        private static GameModeBase GameModeBaseLink
        {
            get
            {
                if (_gameModeBase == null)
                {
                    _gameModeBase = UnityDI.ContainerHolder.Container.Resolve<GameModeBase>();
                }
                return _gameModeBase;
            }
        }

        /// <summary>
        /// Lazily resolved consumables service. OnShipSpawn uses it to turn module item ids into
        /// definitions and to read the current emblem id.
        /// </summary>
        private static ConsumableModule ConsumableModuleLink
        {
            get
            {
                if (_consumableModule == null)
                {
                    _consumableModule = UnityDI.ContainerHolder.Container.Resolve<ConsumableModule>();
                }
                return _consumableModule;
            }
        }

        /// <summary>
        /// Lazily resolved wallet. The session-complete and in-app purchase events read the Soft
        /// and Hard balances from it.
        /// </summary>
        private static MoneyModule MoneyModuleLink
        {
            get
            {
                if (_moneyModule == null)
                {
                    _moneyModule = UnityDI.ContainerHolder.Container.Resolve<MoneyModule>();
                }
                return _moneyModule;
            }
        }

        /// <summary>
        /// Lazily resolved experience state. The reward event uses it to compute the experience
        /// still needed for the next level.
        /// </summary>
        private static ExperienceModule ExperienceModuleLink
        {
            get
            {
                if (_experienceModule == null)
                {
                    _experienceModule = UnityDI.ContainerHolder.Container.Resolve<ExperienceModule>();
                }
                return _experienceModule;
            }
        }

        /// <summary>
        /// Caches for the lazy properties above. Each one is null until its property is first read,
        /// and the properties are the only readers shown here.
        /// </summary>
        private static Gui _gui;
        private static DraviBex.SharedLogic.Definitions _defs;
        private static SubmarinesModule _submarinesModule;
        private static GameModeBase _gameModeBase;
        private static ConsumableModule _consumableModule;
        private static MoneyModule _moneyModule;
        private static ExperienceModule _experienceModule;
        private static TutorialModule _tutorialModule;

        /// <summary>
        /// Returns the share of bots among all players in PlayerController.PlayerList as a whole
        /// percentage. It counts entries whose IsBot() returns true and divides that count by the
        /// total list size.
        /// </summary>
        private static int GetBotsPercentInMatch()
        {
            var playerList = PlayerController.PlayerList;
            var playerCount = playerList.Count;
            var botCount = playerList.Count(x => x.IsBot());

            // The multiplication by 100.0f forces float division before rounding. For example, 2
            // bots among 6 players gives 33.33, which rounds to 33.
            var result = Mathf.RoundToInt(100.0f * botCount / playerCount);
            return result;
        }

        /// <summary>
        /// Returns the RoundTime of the current game mode, chosen by the round type of the active
        /// MultiplayerBehaviour. It is used for MATCH_TIME in most battle events.
        /// </summary>
        private static int GetMatchTime()
        {
            // With no MultiplayerBehaviour instance, the round type is assumed to be PVP. The same
            // fallback is repeated in the other methods that read the game mode.
            S.RoundType type = S.RoundType.PVP;
            var mp = MultiplayerBehaviour.Instance;
            if (mp != null)
            {
                type = mp.GameMode;
            }

            var t = 0;
            // Each case casts GameModeBaseLink with "as" to the class that matches the round type:
            // SurviveGameMode, CtpGameMode or TdmGameMode. The resolved game mode therefore has to
            // be an instance of that class. Any other round type leaves the time at 0.
            switch (type)
            {
                case S.RoundType.Surive:
                    t = (GameModeBaseLink as SurviveGameMode).RoundTime;
                    break;
                case S.RoundType.PVP:
                    t = (GameModeBaseLink as CtpGameMode).RoundTime;
                    break;
                case S.RoundType.TDM:
                    t = (GameModeBaseLink as TdmGameMode).RoundTime;
                    break;
            }

            return t;
        }

        /// <summary>
        /// Sends ON_BATTLE_START with the map, session number, bot share, player level, match
        /// total, premium flag, game mode and experiment group. After that it bumps the per-session
        /// and total match counters.
        /// </summary>
        public static void OnBattleStarted()
        {
            Dictionary<string, string> args = new Dictionary<string, string>();

            // Reads the "level" custom property of the current Photon room and casts it to string.
            // The method must therefore run while a room is joined.
            args.Add(KEY_MAP_ID, (string)PhotonNetwork.room.CustomProperties["level"]);
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());
            args.Add(KEY_BOTS_PERCENT, GetBotsPercentInMatch().ToString());
            args.Add(KEY_PLAYER_LEVEL, Utilities.GetPlayerLevel().ToString());
            var matches = StatisticTrackerLink.GetLabel(KEY_MATCHES_TOTAL);
            args.Add(KEY_MATCHES_TOTAL, matches._value.ToString());
            var premiumModule = UnityDI.ContainerHolder.Container.Resolve<PremiumModule>();
            var sharedTime = UnityDI.ContainerHolder.Container.Resolve<DraviBex.ServerClientUtils.SharedTime>();
            // Premium state is checked at the shared clock's current time and reported as "Yes" or
            // "No".
            args.Add(KEY_IS_PREMIUM, premiumModule.IsPremiumActive(sharedTime.Now) ? "Yes" : "No");

            S.RoundType type = S.RoundType.PVP;
            var mp = MultiplayerBehaviour.Instance;
            if (mp != null)
            {
                type = mp.GameMode;
            }

            // The round type is sent as its enum name, for example "PVP" or "TDM".
            args.Add(KEY_GAME_MODE, type.ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            OnEvent(ON_BATTLE_START, args);
            Log(ON_BATTLE_START, args);

            // The counters are incremented only after the event is raised, so MATCHES_TOTAL in
            // this event is the count before this match. For example, a stored value of 4 is
            // reported as "4" and then becomes 5. OnReciveRewardForBattle and OnSessionComplete
            // later read the incremented per-session value.
            StatisticTrackerLink.AddStatisticValue(KEY_MATCH_NUMBER_PER_SESSION, 1);
            StatisticTrackerLink.AddStatisticValue(KEY_MATCHES_TOTAL, 1);
        }

        /// <summary>
        /// Sends ON_SHIP_SPAWN with the active submarine's id and level, a map id qualified by game
        /// mode, the torpedo count, the emblem, the session number, the round time, the match total
        /// and the experiment group.
        /// </summary>
        public static void OnShipSpawn()
        {
            Dictionary<string, string> args = new Dictionary<string, string>();

            args.Add(KEY_SHIP_ID, SubmarineModuleLink.GetActiveSubmarine().ItemId);

            S.RoundType type = S.RoundType.PVP;
            var mp = MultiplayerBehaviour.Instance;
            if (mp != null)
            {
                type = mp.GameMode;
            }

            // MAP_ID here joins the room's level name and the round type with an underscore. For
            // example, level "arena" in TDM gives "arena_TDM". The other events send the bare
            // level name.
            args.Add(KEY_MAP_ID, (string)PhotonNetwork.room.CustomProperties["level"] + "_" + type);

            var shipLvl = SubmarineModuleLink.SubmarineLevel(SubmarineModuleLink.GetActiveSubmarine());
            args.Add(KEY_SHIP_LEVEL, shipLvl.ToString());

            // Counts the active submarine's modules whose consumable definition has type Torpedo.
            // Each module's ItemId is mapped through ConsumableModuleLink.GetDef before the type
            // is filtered. If the module list is null, the count stays 0.
            int torpedosCount = 0;
            var modules = SubmarineModuleLink.GetActiveSubmarine().Modules;
            if (modules != null)
            {
                torpedosCount = modules.Select(x => x.ItemId)
               .Select(a => ConsumableModuleLink.GetDef(a))
               .Where(a => a.Type == ConsumableModuleType.Torpedo)
               .Count();
            }

            args.Add(KEY_EMBLEM_ID, ConsumableModuleLink.GetCurrentEmblemID());
            args.Add(KEY_TORPEDOS_COUNT, torpedosCount.ToString());
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());

            // This is the configured round time of the mode, not the time elapsed so far, because
            // GetMatchTime returns RoundTime.
            var roundTime = GetMatchTime();
            args.Add(KEY_MATCH_TIME, roundTime.ToString());
            var matches = StatisticTrackerLink.GetLabel(KEY_MATCHES_TOTAL);
            args.Add(KEY_MATCHES_TOTAL, matches._value.ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            OnEvent(ON_SHIP_SPAWN, args);
            Log(ON_SHIP_SPAWN, args);
        }

        /// <summary>
        /// Sends ON_BRAWL_END with the session number, round time, the global player's damage dealt
        /// and taken, the tracked autopilot and aim times, both accuracies and the experiment
        /// group.
        /// </summary>
        public static void OnBrawlEnd(float accuracyMain, float accuracyAux)
        {

            // Only players who have completed the stage1 tutorial produce this event. Otherwise
            // the method does nothing.
            if (TutorialModuleLink.IsTutorialCompleted(TutorialType.stage1.ToString()))
            {
                Dictionary<string, string> args = new Dictionary<string, string>();
                var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
                args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());
                var roundTime = GetMatchTime();
                args.Add(KEY_MATCH_TIME, roundTime.ToString());
                args.Add(KEY_DAMAGE_DEALT, PlayerController.GlobalPlayer.GetTotalDamageDealt().ToString());
                args.Add(KEY_DAMAGE_TAKEN, PlayerController.GlobalPlayer.GetTotalDamageTaken().ToString());
                var autoplay = StatisticTrackerLink.GetLabel(KEY_AUTOPILOT_TIME);
                args.Add(KEY_AUTOPILOT_TIME, autoplay._value.ToString());
                var aim = StatisticTrackerLink.GetLabel(KEY_AIM_TIME);
                args.Add(KEY_AIM_TIME, aim._value.ToString());
                // Accuracies are formatted with two decimals using the current culture. For
                // example, 0.456 becomes "0.46".
                args.Add(KEY_ACCURACY_MAIN, accuracyMain.ToString("F2"));
                args.Add(KEY_ACCURACY_AUX, accuracyAux.ToString("F2"));
                args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
                OnEvent(ON_BRAWL_END, args);
                Log(ON_BRAWL_END, args);
            }

        }

        /// <summary>
        /// Sends ON_BATTLE_END with the caller's result and end type, plus the round time, score
        /// difference, remaining lives, frags, game mode, session number and experiment group. It
        /// then counts a win when the result is a victory.
        /// </summary>
        public static void OnBattleFinished(string result, string battleEndType)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();

            args.Add(KEY_BATTLE_RESULT, result);

            var roundTime = GetMatchTime();
            args.Add(KEY_MATCH_TIME, roundTime.ToString());

            S.RoundType type = S.RoundType.PVP;
            var mp = MultiplayerBehaviour.Instance;
            if (mp != null)
            {
                type = mp.GameMode;
            }

            var team1Score = 0;
            var team2Score = 0;

            // Survive rounds have no team scores, so both stay 0 and MATCH_SCORE comes out as "0".
            if (type != S.RoundType.Surive)
            {
                team1Score = GameModeBaseLink.GetTeamScore(0);
                team2Score = GameModeBaseLink.GetTeamScore(1);
            }

            // MATCH_SCORE is team 0 minus team 1. For example, scores 5 and 3 give "2", and 3 and
            // 5 give "-2".
            args.Add(KEY_MATCH_SCORE, (team1Score - team2Score).ToString());
            // Without a global player, SHIP_REMAINS and KILLS_TOTAL are "0".
            args.Add(KEY_SHIP_REMAINS,
                PlayerController.GlobalPlayer == null ? "0" : PlayerController.GlobalPlayer.LivesCount.ToString());

            args.Add(KEY_KILLS_TOTAL,
                PlayerController.GlobalPlayer == null ? "0" : PlayerController.GlobalPlayer.GetFrags().ToString());
            args.Add(KEY_BATTLE_END_TYPE, battleEndType);

            args.Add(KEY_GAME_MODE, type.ToString());

            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());

            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");

            OnEvent(ON_BATTLE_END, args);
            Log(ON_BATTLE_END, args);

            // Win counters grow only when result is exactly "Victory", compared case-sensitively.
            // Any other string leaves them unchanged.
            if (StatisticTrackerLink != null && result.Equals("Victory"))
            {
                StatisticTrackerLink.AddStatisticValue(KEY_WINS_PER_SESSION, 1);
                StatisticTrackerLink.AddStatisticValue(KEY_WINS_TOTAL, 1);
            }
        }

        /// <summary>
        /// Sends ON_MODULE_USED_IN_BATTLE with the module id and remaining ammo, the map, the
        /// active ship's id and level, the round time, the player's status flag, HP percentage and
        /// the experiment group.
        /// </summary>
        public static void OnModuleUsedInBattle(string moduleId, int ammoRemaining)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();

            args.Add(KEY_MODULE_ID, moduleId);
            args.Add(KEY_MODULES_REMAINING, ammoRemaining.ToString());

            args.Add(KEY_MAP_ID, (string)PhotonNetwork.room.CustomProperties["level"]);
            args.Add(KEY_SHIP_ID, SubmarineModuleLink.GetActiveSubmarine().ItemId);
            var playerShip = SubmarineModuleLink.GetActiveSubmarine();
            var shipLvl = SubmarineModuleLink.SubmarineLevel(playerShip);
            args.Add(KEY_SHIP_LEVEL, shipLvl.ToString());

            var roundTime = GetMatchTime();
            args.Add(KEY_MATCH_TIME, roundTime.ToString());

            // Reads PlayerController.GlobalPlayer without a null check, so a global player must
            // exist when this is called.
            args.Add(KEY_SHIP_HAS_STATUS, PlayerController.GlobalPlayer.PlayerStatusController.HasStatus.ToString());
            // The health fraction is scaled to a percentage and sent as a float string. For
            // example, 0.75 becomes "75".
            args.Add(KEY_HP_PERCENT, (PlayerController.GlobalPlayer.GetHealthProcent() * 100.0f).ToString());

            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");

            OnEvent(ON_MODULE_USED_IN_BATTLE, args);
            Log(ON_MODULE_USED_IN_BATTLE, args);
        }

        /// <summary>
        /// Sends ON_SHIP_DESTROYED. SHIP_ID is the caller's playerShipId, while SHIP_LEVEL comes
        /// from the active submarine. The event also carries the map, round time, frags, damage
        /// dealt, match total, session number and experiment group.
        /// </summary>
        public static void OnShipDestroyed(string playerShipId)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();

            args.Add(KEY_SHIP_ID, playerShipId);
            var playerShip = SubmarineModuleLink.GetActiveSubmarine();
            var shipLvl = SubmarineModuleLink.SubmarineLevel(playerShip);
            args.Add(KEY_SHIP_LEVEL, shipLvl.ToString());
            args.Add(KEY_MAP_ID, (string)PhotonNetwork.room.CustomProperties["level"]);

            var roundTime = GetMatchTime();
            args.Add(KEY_MATCH_TIME, roundTime.ToString());

            // Frags and damage are read from GlobalPlayer without a null check, so a global player
            // must exist.
            args.Add(KEY_KILLS_TOTAL, PlayerController.GlobalPlayer.GetFrags().ToString());
            args.Add(KEY_DAMAGE_DEALT, PlayerController.GlobalPlayer.GetTotalDamageDealt().ToString());

            var matches = StatisticTrackerLink.GetLabel(KEY_MATCHES_TOTAL);
            args.Add(KEY_MATCHES_TOTAL, matches._value.ToString());
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());

            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");

            OnEvent(ON_SHIP_DESTROYED, args);
            Log(ON_SHIP_DESTROYED, args);
        }

        /// <summary>
        /// Sends ON_KILL_SOMEONE with the killer's ship id and level, the projectile, the map, the
        /// distance to the victim, the victim ship id, the session number, the experiment group and
        /// the room id as MATCH_ID.
        /// </summary>
        public static void OnKillSomeone(string killedShipId, string playerShipId, string projectileId, bool isBot)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();

            args.Add(KEY_SHIP_ID, playerShipId);
            var playerShip = SubmarineModuleLink.GetActiveSubmarine();
            var shipLvl = SubmarineModuleLink.SubmarineLevel(playerShip);
            args.Add(KEY_SHIP_LEVEL, shipLvl.ToString());
            args.Add(KEY_PROJECTILE_ID, projectileId);
            args.Add(KEY_MAP_ID, (string)PhotonNetwork.room.CustomProperties["level"]);

            int distance = 0;
            var allPlayers = PlayerController.PlayerList;
            // Distance stays 0 unless both the player list and the global player exist, and a
            // player whose ship's ShipID equals killedShipId is found.
            if (allPlayers != null && PlayerController.GlobalPlayer != null)
            {
                var victim = PlayerController.PlayerList.FirstOrDefault(x => x.Ship != null && x.Ship.ShipID == killedShipId);
                if (victim != null)
                {
                    // The world distance is truncated by the int cast. For example, 42.9 units is
                    // reported as "42".
                    distance = (int)Vector3.Distance(PlayerController.GlobalPlayer.transform.position, victim.transform.position);
                }
            }

            args.Add(KEY_DISTANCE_TO_TARGET, distance.ToString());
            args.Add(KEY_VICTIM_SHIP_ID, killedShipId);

            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            // MATCH_ID is taken from ConnectAndJoinRandom.RoomId here and in OnPointCaptured. The
            // reward event receives its match id from the caller instead.
            args.Add(KEY_MATCH_ID, ConnectAndJoinRandom.RoomId);

            OnEvent(ON_KILL_SOMEONE, args);
            Log(ON_KILL_SOMEONE, args);
        }

        /// <summary>
        /// Sends ON_POINT_CAPTURED with the map, the capturing ship, the session number, the round
        /// time, both team scores, the room id and the experiment group.
        /// </summary>
        public static void OnPointCaptured(string shipId)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();

            args.Add(KEY_MAP_ID, (string)PhotonNetwork.room.CustomProperties["level"]);
            args.Add(KEY_SHIP_ID, shipId);
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());

            // Casts the game mode straight to CtpGameMode instead of going through GetMatchTime,
            // so the resolved mode must be a capture-the-point mode. Team 0 is reported as the
            // player's team and team 1 as the enemy's.
            var ctpGameMode = GameModeBaseLink as CtpGameMode;

            args.Add(KEY_MATCH_TIME, ctpGameMode.RoundTime.ToString());
            args.Add(KEY_PLAYER_TEAM_SCORE, ctpGameMode.GetTeamScore(0).ToString());
            args.Add(KEY_ENEMY_TEAM_SCORE, ctpGameMode.GetTeamScore(1).ToString());
            args.Add(KEY_MATCH_ID, ConnectAndJoinRandom.RoomId);
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");

            OnEvent(ON_POINT_CAPTURED, args);
            Log(ON_POINT_CAPTURED, args);
        }

        /// <summary>
        /// Sends ON_RECEIVE_REWARD_FOR_BATTLE with the match number this session, player level, the
        /// three reward amounts as passed, experience still needed, match id, result and premium
        /// flag. It carries no experiment group.
        /// </summary>
        public static void OnReciveRewardForBattle(string rewardMoney, string rewardPts, string rewardExp, bool isPremium, bool win, string matchId)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            var matchNumber = StatisticTrackerLink.GetLabel(KEY_MATCH_NUMBER_PER_SESSION);

            args.Add(KEY_MATCH_NUMBER_PER_SESSION, matchNumber._value.ToString());
            args.Add(KEY_PLAYER_LEVEL, Utilities.GetPlayerLevel().ToString());
            args.Add(KEY_SOFT_GAINED, rewardMoney);
            args.Add(KEY_PTS_GAINED, rewardPts);
            args.Add(KEY_EXP_GAINED, rewardExp);
            // Experience still needed is NextLevelExp minus Exp. For example, 1000 minus 640 gives
            // "360".
            var expForNextLevel = ExperienceModuleLink.NextLevelExp - ExperienceModuleLink.Exp;
            args.Add(KEY_EXP_TO_LEVEL_UP, expForNextLevel.ToString());
            args.Add(KEY_MATCH_ID, matchId);

            // The win flag is mapped to the same "Victory" and "Defeat" words that
            // OnBattleFinished compares against.
            args.Add(KEY_BATTLE_RESULT, win ? "Victory" : "Defeat");
            args.Add(KEY_IS_PREMIUM, isPremium ? "Yes" : "No");
            OnEvent.Invoke(ON_RECEIVE_REWARD_FOR_BATTLE, args);
            Log(ON_RECEIVE_REWARD_FOR_BATTLE, args);
        }

        /// <summary>
        /// Sends ON_AUTOPILOT_BUTTON with the round time, whether the player is on a capture point
        /// or spawn point, the new autopilot state, the experiment group and the player level. The
        /// booleans are sent as "True" or "False".
        /// </summary>
        public static void OnAutopilotButton(bool isOnCapturePoint, bool isOnSpawnPoint, bool autopilotState)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();

            args.Add(KEY_MATCH_TIME, GetMatchTime().ToString());
            args.Add(KEY_IS_ON_CAPTURE_POINT, isOnCapturePoint.ToString());
            args.Add(KEY_IS_ON_SPAWN_POINT, isOnSpawnPoint.ToString());
            args.Add(KEY_AUTOPILOT_ON, autopilotState.ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            args.Add(KEY_PLAYER_LEVEL, Utilities.GetPlayerLevel().ToString());
            OnEvent(ON_AUTOPILOT_BUTTON, args);
            Log(ON_AUTOPILOT_BUTTON, args);
        }

        /// <summary>
        /// Sends ON_FIRST_GAME_LAUNCH with an empty parameter dictionary.
        /// </summary>
        public static void OnFirstGameLaunch()
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            OnEvent(ON_FIRST_GAME_LAUNCH, args);
            Log(ON_FIRST_GAME_LAUNCH, args);
        }

        /// <summary>
        /// Sends ON_AGREEMENT_CLICK with an empty parameter dictionary.
        /// </summary>
        public static void OnAgreementClick()
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            OnEvent(ON_AGREEMENT_CLICK, args);
            Log(ON_AGREEMENT_CLICK, args);
        }

        /// <summary>
        /// TIME is Unity's Time.time at the call, in seconds since the game started, sent as a
        /// float string.
        /// </summary>
        public static void OnTimeToLoadMenu()
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_TIME, UnityEngine.Time.time.ToString());
            OnEvent(ON_TIME_TO_LOAD_MENU, args);
            Log(ON_TIME_TO_LOAD_MENU, args);
        }

        /// <summary>
        /// Sends ON_FIRE_BUTTON with the weapon type, the firing-sector flag, the aim mode, the
        /// distance to the current target, the ship id, the round time, the experiment group and
        /// the session number.
        /// </summary>
        public static void OnFireButton(string playerShipId, string weaponType, bool IsInFiringSector, bool isTargetLocked, bool weaponReloading)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_WEAPON_TYPE, weaponType);
            args.Add(KEY_IS_IN_FIRING_SECTOR, IsInFiringSector.ToString());

            // Reads GlobalPlayer._aimMode before the null check below, so a global player must
            // exist when this is called.
            args.Add(KEY_IS_AIMING, PlayerController.GlobalPlayer._aimMode.ToString());

            var playerDist = 0;
            if (PlayerController.GlobalPlayer != null)
            {
                // Distance is measured to the global player's ship Target. It is truncated to an
                // int and stays 0 when there is no target.
                var target = PlayerController.GlobalPlayer.Ship.Target;
                if (target != null)
                {
                    playerDist = (int)Vector3.Distance(PlayerController.GlobalPlayer.transform.position, target.transform.position);
                }
            }
            args.Add(KEY_DISTANCE_TO_TARGET, playerDist.ToString());
            args.Add(KEY_SHIP_ID, playerShipId);
            args.Add(KEY_MATCH_TIME, GetMatchTime().ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());
            OnEvent(ON_FIRE_BUTTON, args);
            Log(ON_FIRE_BUTTON, args);
        }

        /// <summary>
        /// Sends ON_SESSION_COMPLITE with session time, last screen, both currency balances,
        /// matches and wins this session, the match total, session number and experiment group.
        /// When inbattle is true, ON_BATTLE_LEAVE follows with the given source.
        /// </summary>
        public static void OnSessionComplete(string lastScreen, string source, bool inbattle)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();

            var sesTime = StatisticTrackerLink.GetLabel(KEY_SESSION_TIME);
            args.Add(KEY_SESSION_TIME, sesTime._value.ToString());
            args.Add(KEY_LAST_MENU, lastScreen);

            var softBalance = MoneyModuleLink.GetAmount(S.MoneyType.Soft);
            args.Add(KEY_SOFT_BALANCE, softBalance.ToString());

            var hardBalance = MoneyModuleLink.GetAmount(S.MoneyType.Hard);
            args.Add(KEY_HARD_BALANCE, hardBalance.ToString());

            var matchNumber = StatisticTrackerLink.GetLabel(KEY_MATCH_NUMBER_PER_SESSION);
            args.Add(KEY_MATCH_NUMBER_PER_SESSION, matchNumber._value.ToString());

            var win = StatisticTrackerLink.GetLabel(KEY_WINS_PER_SESSION);
            args.Add(KEY_WINS_PER_SESSION, win._value.ToString());
            var matches = StatisticTrackerLink.GetLabel(KEY_MATCHES_TOTAL);
            args.Add(KEY_MATCHES_TOTAL, matches._value.ToString());
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");

            OnEvent(ON_SESSION_COMPLITE, args);

            Log(ON_SESSION_COMPLITE, args);
            // The battle-leave event is raised after the session event, so subscribers receive the
            // two in that order.
            if (inbattle)
            {
                OnBattleLeave(source);
            }
        }

        /// <summary>
        /// Sends ON_SESSION_CONTINUE with the in-battle flag, the time since the session ended, the
        /// session number and the experiment group. When inbattle is true, it is followed by
        /// ON_BATTLE_CONTINUE with the same leftTime.
        /// </summary>
        public static void OnSessionContinue(bool inbattle, int leftTime)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_IN_BATTLE, inbattle.ToString());
            args.Add(KEY_TIME_SINCE_SESSION_COMPLITE, leftTime.ToString());
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");

            OnEvent(ON_SESSION_CONTINUE, args);
            Log(ON_SESSION_CONTINUE, args);
            if (inbattle)
            {
                OnBattleContinue(leftTime);
            }
        }

        /// <summary>
        /// Sends ON_BATTLE_CONTINUE with the time since the session ended and the session number.
        /// It is public and is also reached from OnSessionContinue.
        /// </summary>
        public static void OnBattleContinue(int leftTime)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_TIME_SINCE_SESSION_COMPLITE, leftTime.ToString());
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());

            OnEvent(ON_BATTLE_CONTINUE, args);
            Log(ON_BATTLE_CONTINUE, args);
        }

        /// <summary>
        /// Sends ON_BATTLE_LEAVE with session time, round time, remaining lives, both team scores,
        /// player level, game mode and the leaving source. It is reached from OnSessionComplete
        /// when the session ends inside a battle.
        /// </summary>
        private static void OnBattleLeave(string source)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();

            var sesTime = StatisticTrackerLink.GetLabel(KEY_SESSION_TIME);
            args.Add(KEY_SESSION_TIME, sesTime._value.ToString());

            var roundTime = GetMatchTime();
            args.Add(KEY_MATCH_TIME, roundTime.ToString());
            // Without a global player, SHIP_REMAINS is "0", the same rule OnBattleFinished
            // applies.
            args.Add(KEY_SHIP_REMAINS,
                PlayerController.GlobalPlayer == null ? "0" : PlayerController.GlobalPlayer.LivesCount.ToString());

            S.RoundType type = S.RoundType.PVP;
            var mp = MultiplayerBehaviour.Instance;
            if (mp != null)
            {
                type = mp.GameMode;
            }

            var team1Score = 0;
            var team2Score = 0;

            if (type != S.RoundType.Surive)
            {
                team1Score = GameModeBaseLink.GetTeamScore(0);
                team2Score = GameModeBaseLink.GetTeamScore(1);
            }

            // Unlike OnBattleFinished, the two team scores are sent separately here rather than as
            // their difference. Both are 0 in Survive rounds.
            args.Add(KEY_PLAYER_TEAM_SCORE, team1Score.ToString());
            args.Add(KEY_ENEMY_TEAM_SCORE, team2Score.ToString());

            args.Add(KEY_PLAYER_LEVEL, Utilities.GetPlayerLevel().ToString());

            args.Add(KEY_GAME_MODE, type.ToString());

            args.Add(KEY_SOURCE_ID, source);

            OnEvent(ON_BATTLE_LEAVE, args);
            Log(ON_BATTLE_LEAVE, args);
        }

        /// <summary>
        /// Sends ON_CURRENCY_GAIN with the content type, source, player level, experiment group,
        /// amount and item id, all passed through as given.
        /// </summary>
        public static void OnCurrencyGain(string contentType, string amount, string source, string itemId)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_CONTENT_TYPE, contentType);
            args.Add(KEY_SOURCE_ID, source);
            args.Add(KEY_PLAYER_LEVEL, Utilities.GetPlayerLevel().ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            args.Add(KEY_AMOUNT, amount);
            args.Add(KEY_ID, itemId);
            OnEvent(ON_CURRENCY_GAIN, args);
            Log(ON_CURRENCY_GAIN, args);
        }

        /// <summary>
        /// Sends ON_CHEST_OPEN with the chest id, source, player level, drop id, soft currency
        /// gained, session number and experiment group.
        /// </summary>
        public static void OnChestOpen(string chestId, string source, string dropId, string softGained)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_ID, chestId);
            args.Add(KEY_SOURCE_ID, source);
            args.Add(KEY_PLAYER_LEVEL, Utilities.GetPlayerLevel().ToString());
            args.Add(KEY_DROP_ID, dropId);
            args.Add(KEY_SOFT_GAINED, softGained);
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            OnEvent(ON_CHEST_OPEN, args);
            Log(ON_CHEST_OPEN, args);
        }

        /// <summary>
        /// Sends ON_CURRENCY_SPENT with the content type, target, target id, amount, player level,
        /// experiment group, total session time and session number.
        /// </summary>
        public static void OnCurrencySpent(string contentType, string amount, string target, string targetId)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_CONTENT_TYPE, contentType);
            args.Add(KEY_TARGET_ID, target);
            args.Add(KEY_ID, targetId);
            args.Add(KEY_AMOUNT, amount);
            args.Add(KEY_PLAYER_LEVEL, Utilities.GetPlayerLevel().ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");

            var sesTime = StatisticTrackerLink.GetLabel(KEY_SESSIONS_TIME_TOTAL);
            args.Add(KEY_SESSIONS_TIME_TOTAL, sesTime._value.ToString());
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());

            OnEvent(ON_CURRENCY_SPENT, args);
            Log(ON_CURRENCY_SPENT, args);

            // When the spend target is exactly "Submarine", targetId is treated as the bought
            // submarine's id and ON_SHIP_PURCHASE is raised after the spend event.
            if (target == "Submarine")
            {
                OnShipPurchase(targetId);
            }
        }

        /// <summary>
        /// Sends VALIDATED_IN_APP_PURCHASE with the product, content type, current screen, price,
        /// currency, transaction id and receipt strings as given. It carries no session number or
        /// experiment group.
        /// </summary>
        public static void OnValidatedInAppPurchase(string productId, string contentType, string price, string currency, string transactionId, string receipt)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_ID, productId);
            args.Add(KEY_CONTENT_TYPE, contentType);
            var topScreen = GuiLink.TopScreen;
            // SOURCE_ID is the name of the Gui's top screen, or an empty string when no screen is
            // on top.
            args.Add(KEY_SOURCE_ID, topScreen != null ? topScreen.name : "");

            args.Add(KEY_PRICE, price);
            args.Add(KEY_CURRENCY, currency);
            args.Add(KEY_TRANSACTION_ID, transactionId);
            args.Add(KEY_RECEIPT, receipt);

            OnEvent(ON_VALIDATED_IN_APP_PURCHASE, args);
            Log(ON_VALIDATED_IN_APP_PURCHASE, args);
        }

        /// <summary>
        /// Sends ON_IN_APP_PURCHASE with the product, content type, current screen, session number,
        /// both balances, session win ratio, experiment group and prior purchase count, then bumps
        /// the purchase counter.
        /// </summary>
        public static void OnInAppPurchase(string productId, string contentType)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_ID, productId);
            args.Add(KEY_CONTENT_TYPE, contentType);
            var topScreen = GuiLink.TopScreen;
            args.Add(KEY_SOURCE_ID, topScreen != null ? topScreen.name : "");
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());

            var softBalance = MoneyModuleLink.GetAmount(S.MoneyType.Soft);
            args.Add(KEY_SOFT_BALANCE, softBalance.ToString());

            var hardBalance = MoneyModuleLink.GetAmount(S.MoneyType.Hard);
            args.Add(KEY_HARD_BALANCE, hardBalance.ToString());

            var win = StatisticTrackerLink.GetLabel(KEY_WINS_PER_SESSION);
            var matchNumber = StatisticTrackerLink.GetLabel(KEY_MATCH_NUMBER_PER_SESSION);

            var percent = 0.0f;

            if ((int)matchNumber._value > 0)
            {
                // The ratio is a fraction, not a percentage. For example, 3 wins in 4 matches
                // gives "0.75". With zero matches this session it stays 0, which avoids dividing
                // by zero.
                percent = (float)(int)win._value / (int)matchNumber._value;
            }

            args.Add(KEY_WINS_PERCENT_PER_SESSION, percent.ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");

            var purchasesCount = StatisticTrackerLink.GetLabel(KEY_PURCHASES_COUNT);
            args.Add(KEY_PURCHASES_COUNT, purchasesCount._value.ToString());

            // The count is read before it is incremented, so the first purchase reports "0" and
            // the next one reports "1".
            StatisticTrackerLink.AddStatisticValue(KEY_PURCHASES_COUNT, 1);

            OnEvent(ON_IN_APP_PURCHASE, args);
            Log(ON_IN_APP_PURCHASE, args);

        }

        /// <summary>
        /// Sends ON_VIDEO_WATCH with the current top screen name, or an empty string, plus "Yes" or
        /// "No" for whether the video finished and the experiment group.
        /// </summary>
        public static void OnVideoWatch(bool finished)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            var topScreen = GuiLink.TopScreen;
            args.Add(KEY_SOURCE_ID, topScreen != null ? topScreen.name : "");
            args.Add(KEY_VIDEO_FINISHED, finished ? "Yes" : "No");
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            OnEvent(ON_VIDEO_WATCH, args);
            Log(ON_VIDEO_WATCH, args);
        }

        /// <summary>
        /// Sends ON_SHIP_UPGRADE for the active submarine with the upgrade type, new level, player
        /// level, experiment group and session number.
        /// </summary>
        public static void OnShipUpgrade(string upgradeType, int newLevel)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_SHIP_ID, SubmarineModuleLink.GetActiveSubmarine().ItemId);
            args.Add(KEY_UPGRADE_TYPE, upgradeType);
            args.Add(KEY_UPGRADE_LEVEL, newLevel.ToString());
            args.Add(KEY_PLAYER_LEVEL, Utilities.GetPlayerLevel().ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());

            OnEvent(ON_SHIP_UPGRADE, args);
            Log(ON_SHIP_UPGRADE, args);
        }

        /// <summary>
        /// Sends ON_SHIP_PURCHASE with the bought submarine id, player level, session number, the
        /// highest tier among owned submarines, the experiment group and the id of the
        /// highest-level Eastern submarine. It then bumps a per-submarine purchase counter.
        /// </summary>
        public static void OnShipPurchase(string submarineId)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_SHIP_ID, submarineId);
            args.Add(KEY_PLAYER_LEVEL, Utilities.GetPlayerLevel().ToString());
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());

            var submarines = SubmarineModuleLink.GetAllSubmarines();
            // Each owned submarine's ItemId is looked up in SubmarineDefDict and the largest Tier
            // is kept. For example, owned tiers 1, 3 and 2 give "3".
            var maxSubTier = submarines.Max(a => DefsLink.SubmarineDefDict[a.ItemId].Tier);
            args.Add(KEY_MAX_BOAT_TIER, maxSubTier.ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");

            var eastSubmarines = submarines.Where(a => DefsLink.SubmarineDefDict[a.ItemId].Faction == SubmarineFaction.Eastern).ToList();
            // Picks the first Eastern submarine whose level equals the maximum level among Eastern
            // submarines. For example, levels 2, 5 and 5 pick the first one at level 5. With no
            // Eastern submarines, the id is an empty string.
            var maxLevelEast = eastSubmarines.FirstOrDefault(a => SubmarineModuleLink.SubmarineLevel(a) == eastSubmarines.Max(x => SubmarineModuleLink.SubmarineLevel(x)));
            args.Add(KEY_MAX_BOAT_EAST_ID, maxLevelEast != null ? maxLevelEast.ItemId : string.Empty);

            OnEvent(ON_SHIP_PURCHASE, args);
            Log(ON_SHIP_PURCHASE, args);

            // The counter key joins the event name and the submarine id with no separator. For
            // example, id "sub7" uses the key "ON_SHIP_PURCHASEsub7", so each submarine gets its
            // own count.
            StatisticTrackerLink.AddStatisticValue(ON_SHIP_PURCHASE + submarineId, 1);
        }

        /// <summary>
        /// Sends ON_PERK_SELECT for the active submarine with its level, the player level, both
        /// offered perks, the chosen perk and the experiment group.
        /// </summary>
        public static void OnPerkSelect(string idPerkA, string idPerkB, string idPerkChosen)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_SHIP_ID, SubmarineModuleLink.GetActiveSubmarine().ItemId);
            var playerShip = SubmarineModuleLink.GetActiveSubmarine();
            var shipLvl = SubmarineModuleLink.SubmarineLevel(playerShip);
            args.Add(KEY_SHIP_LEVEL, shipLvl.ToString());
            args.Add(KEY_PLAYER_LEVEL, Utilities.GetPlayerLevel().ToString());
            args.Add(KEY_ID_PERK_A, idPerkA);
            args.Add(KEY_ID_PERK_B, idPerkB);
            args.Add(KEY_ID_PERK_CHOSEN, idPerkChosen);
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            OnEvent(ON_PERK_SELECT, args);
            Log(ON_PERK_SELECT, args);
        }

        /// <summary>
        /// Sends ON_PREMIUM_SHOP_CLICK with the session number, the shop type, the source as given
        /// and the experiment group.
        /// </summary>
        public static void OnPremiumShopClick(string shopType, string sourceId)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());
            args.Add(KEY_SHOP_TYPE, shopType);
            args.Add(KEY_SOURCE_ID, sourceId);
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            OnEvent(ON_PREMIUM_SHOP_CLICK, args);
            Log(ON_PREMIUM_SHOP_CLICK, args);
        }

        /// <summary>
        /// Sends the event named ON_SHOP_ITEM_CLICK, not a premium-specific name, with the session
        /// number, item id, previous screen and experiment group.
        /// </summary>
        public static void OnPremiumShopItemClick(string id)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());
            args.Add(KEY_ID, id);
            // SOURCE_ID is whatever Gui reports as the previous screen, not the current top screen
            // used by the purchase events.
            args.Add(KEY_SOURCE_ID, GuiLink.GetPreviousScreen());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            OnEvent(ON_SHOP_ITEM_CLICK, args);
            Log(ON_SHOP_ITEM_CLICK, args);
        }

        /// <summary>
        /// Sends ON_SCREEN_VIEW with the screen name under ID, the caller's time string, the
        /// session number and the experiment group.
        /// </summary>
        public static void OnScreenView(string screenName, string time)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_ID, screenName);
            args.Add(KEY_TIME, time);
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            OnEvent(ON_SCREEN_VIEW, args);
            Log(ON_SCREEN_VIEW, args);
        }


        /// <summary>
        /// Sends ON_TUTORIAL_STEP_REGISTER. The chapter id goes under TYPE and the step id under
        /// STEP_NUMBER, along with the time string and the experiment group.
        /// </summary>
        public static void OnTutorialStep(string chapterId, string stepId, string time)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_TYPE, chapterId);
            args.Add(KEY_STEP_NUMBER, stepId);
            args.Add(KEY_TIME, time);
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            OnEvent(ON_TUTORIAL_STEP_REGISTER, args);
            Log(ON_TUTORIAL_STEP_REGISTER, args);
        }

        /// <summary>
        /// Sends ON_DISCONNECT with the cause as REASON and a fixed SOURCE_ID of "Battle".
        /// </summary>
        public static void OnDisconnect(string cause)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_REASON, cause);
            args.Add(KEY_SOURCE_ID, "Battle");
            OnEvent(ON_DISCONNECT, args);
            Log(ON_DISCONNECT, args);
        }

        /// <summary>
        /// Writes an event to the Unity console only when force is true. Every call in this class
        /// omits force, so those calls return at the first check and print nothing.
        /// </summary>
        private static void Log(string eventName, Dictionary<string, string> args, bool force = false)
        {
            if (!force)
                return;

            var output = eventName;
            if (args != null)
            {
                foreach (var p in args)
                {
                    // Each pair is appended in the form " { KEY: value}, ". For example, one
                    // MAP_ID pair prints "Stats >> ON_BATTLE_START { MAP_ID: arena}, ". A null
                    // dictionary prints only the event name.
                    output += " { " + p.Key + ": " + p.Value + "}, ";
                }
            }
            Debug.Log("Stats >> " + output);
        }

        /// <summary>
        /// Sends ON_CAM_PRESET_CHANGED with the new preset's enum name, the session number, the
        /// experiment group and the match total.
        /// </summary>
        public static void OnCameraPresetChanged(CamPresetId camPresetId)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            args.Add(KEY_TO_PRESET, camPresetId.ToString());
            var sesNumber = StatisticTrackerLink.GetLabel(KEY_SESSION_NUMBER);
            args.Add(KEY_SESSION_NUMBER, sesNumber._value.ToString());
            args.Add(EXPERIMENT_GROUP, AbTesting.IsInExperimentGroup() ? "ExperimentGroupB" : "ExperimentGroupA");
            var matches = StatisticTrackerLink.GetLabel(KEY_MATCHES_TOTAL);
            args.Add(KEY_MATCHES_TOTAL, matches._value.ToString());

            OnEvent(ON_CAM_PRESET_CHANGED, args);
            Log(ON_CAM_PRESET_CHANGED, args);
        }
    }
}
