/*
 * Drives four attention markers on main-menu buttons and reacts to league player info. Start
 * injects dependencies, does a first upgrades check, subscribes to money, blueprint and
 * selected-submarine changes, and logs into the leagues client. OnEnable starts a polling loop
 * that runs the shop, quests and tree checks in turn while the object is active. League player
 * info updates show result notifications for unclaimed rewards, may add a league offer, and arm a
 * timer that logs in again just after the season ends. OnDisable stops every coroutine, including
 * that timer, and OnDestroy removes the four subscriptions made in Start.
 */
using System;
using System.Collections;
using Devdog.General.ThirdParty.UniLinq;
using DraviBex.Gui.Screens;
using DraviBex.Serialization;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicBase;
using DraviBex.SharedLogicClient;
using DraviBex.SharedLogicClient.Clients;
using DraviBex.SharedLogicClient.Submarine.Submarines;
using S;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    partial class UIMainMenuButtonsAttention : MonoBehaviour
    {
        /// <summary>
        /// Fields marked [Dependency] stay null until ContainerHolder.Container.BuildUp runs in
        /// Start, which is why OnEnable and the check coroutines test them for null first.
        /// </summary>
        [Dependency]
        private MoneyModule _moneyModule;
        [Dependency]
        private BlueprintModule _blueprintModule;
        [Dependency]
        private SubmarinesModule _submarineModule;
        [Dependency]
        private SubmarineUpgradesModule _upgradesModule;
        [Dependency]
        private PerksModule _perksModule;
        [Dependency]
        private LockerModule _lockerModule;
        [Dependency]
        private QuestModule _questModule;
        [Dependency]
        private LeaguesModule _leaguesModule;
        [Dependency]
        private SubmarineSpecialOffersModule _offerModule;
        [Dependency]
        private PlayerIdentity _identityModule;
        [Dependency]
        private ISharedLogic _sharedLogic;
        [Dependency]
        private DraviBex.Leagues.LeaguesClient _leaguesClient;
        [Dependency]
        private DraviBex.UI.NotificationGui _notificationGui;
        [Dependency]
        private DraviBex.ServerClientUtils.SharedTime _sharedTime;
        /// <summary>
        /// Marker objects turned on and off by the checks below.
        /// </summary>
        [SerializeField]
        private GameObject _shopAttention;
        [SerializeField]
        private GameObject _questsAttention;
        [SerializeField]
        private GameObject _treeAttention;
        [SerializeField]
        private GameObject _upgradesAttention;
        /// <summary>
        /// Handle of the pending season-end timer, kept so a newer player info update can stop it
        /// and start a single replacement instead of stacking timers.
        /// </summary>
        private Coroutine _seasonCoroutine;

        void Start()
        {
            // Must come first, because every module used below is set by this injection.
            ContainerHolder.Container.BuildUp(this);
            CheckUpgradesAttention();
            _moneyModule.OnChangeAmount.Subscribe(OnResourcesChanged);
            _blueprintModule.AmountChanged.Subscribe(CheckUpgradesAttention);
            _submarineModule.OnChangeSelectedSubmarineIndex.Subscribe(OnSubmarineChanged);
            _leaguesClient.PlayerInfoUpdated += OnPlayerInfoUpdated;
            // The handler is attached just above, so if this login leads to PlayerInfoUpdated,
            // OnPlayerInfoUpdated already receives it.
            _leaguesClient.Login(_sharedLogic.PlayerId , _identityModule.PlayerName, "");
        }

        /// <summary>
        /// Endless loop that spaces the three checks 0.25 s apart, so each one starts once per 0.75
        /// s cycle in its own coroutine. It ends only through StopAllCoroutines in OnDisable.
        /// </summary>
        IEnumerator UpdateAttention()
        {
            var wait = new WaitForSeconds(0.25f);
            while (true)
            {
                yield return wait;
                StartCoroutine(CheckShopAttention());
                yield return wait;
                StartCoroutine(CheckQuestsAttention());
                yield return wait;
                StartCoroutine(CheckTreeAttention());
            }
        }
        
        /// <summary>
        /// On first activation Unity calls OnEnable before Start, before injection, so the null
        /// checks skip the login and the upgrades check then; Start does both itself. On later
        /// re-enables both run here.
        /// </summary>
        void OnEnable()
        {
            if (_leaguesClient != null)
                _leaguesClient.Login(_sharedLogic.PlayerId, _identityModule.PlayerName, "");
            StartCoroutine(UpdateAttention());
            if (_upgradesModule != null && _submarineModule != null)
                CheckUpgradesAttention();
        }

        void OnDisable()
        {
            // Stops the polling loop, any check still waiting, and the season-end timer; the next
            // OnEnable starts the loop again.
            StopAllCoroutines();
        }

        /// <summary>
        /// Waits in 0.1 s steps until the locker module is injected. It then shows the marker when
        /// UnlockedSubmarines returns true and calls SetActive only when the state differs.
        /// </summary>
        IEnumerator CheckShopAttention()
        {
            while (_lockerModule == null)
            {
                yield return new WaitForSeconds(0.1f);
            }
            var val = _lockerModule.UnlockedSubmarines();
            if (_shopAttention.activeInHierarchy != val)
                _shopAttention.SetActive(val);
        }

        /// <summary>
        /// Same wait-then-set pattern, driven by whether any quest is completed.
        /// </summary>
        IEnumerator CheckQuestsAttention()
        {
            while (_questModule == null)
            {
                yield return new WaitForSeconds(0.1f);
            }
            var val = _questModule.AnyCompletedQuests;
            if (_questsAttention.activeInHierarchy != val)
                _questsAttention.SetActive(val);
        }

        /// <summary>
        /// Same wait-then-set pattern and the same locker query as the shop check, applied to the
        /// tree marker.
        /// </summary>
        IEnumerator CheckTreeAttention()
        {
            while (_lockerModule == null)
            {
                yield return new WaitForSeconds(0.1f);
            }
            var val = _lockerModule.UnlockedSubmarines();
            if (_treeAttention.activeInHierarchy != val)
                _treeAttention.SetActive(val);
        }

        /// <summary>
        /// Type and value are ignored; any money change triggers a full recheck.
        /// </summary>
        void OnResourcesChanged(MoneyType type, int value)
        {
            CheckUpgradesAttention();
        }

        void OnSubmarineChanged(int slotIndex)
        {
            CheckUpgradesAttention();
        }

        /// <summary>
        /// The marker is on when at least one blueprint type other than None can be upgraded for
        /// the active submarine, or when that submarine has perks left to choose. The loop stops at
        /// the first upgradeable type.
        /// </summary>
        void CheckUpgradesAttention()
        {
            var canUpgrade = false;
            var submarineItem = _submarineModule.GetActiveSubmarine();
            foreach (SubmarineBlueprintType type in Enum.GetValues(typeof(SubmarineBlueprintType)))
            {
                if (type != SubmarineBlueprintType.None && _upgradesModule.CanUpgrade(type, submarineItem))
                {
                    canUpgrade = true;
                    break;
                }
            }
            // Because of the short-circuit, PerksToChoose is only queried when no upgrade is
            // available. Unlike the polled checks, this one sets the state every time.
            _upgradesAttention.SetActive(canUpgrade || _perksModule.PerksToChoose(submarineItem.SerialId).Length > 0);
        }
        /// <summary>
        /// For each unclaimed reward with a known definition, it shows a league result notification
        /// and increments reach-league quests. It skips this when a result for that season is
        /// already queued or claimed. Rewards without a definition are claimed through a shared
        /// logic command. If any definition was missing, it logs in again and skips the offer check
        /// and season timer for this update.
        /// </summary>
        void OnPlayerInfoUpdated(LeaguePlayerInfo playerInfo)
        {
            bool reserved = false;
            for (var i = 0; i < playerInfo.UnclaimedRewards.Count; i++)
            {
                var info = playerInfo.UnclaimedRewards[i];
                LeagueRewardDef reward = _leaguesModule.GetRewardDef(info);
                // Once any reward lacks a definition this flag stays true for the rest of the
                // loop.
                reserved |= reward == null;
                if (reward != null) 
                {
                    if (!_notificationGui.GetQueued<UiLeagueResultMenu>().Any(a => a.Season == info.Season) && !_leaguesModule.IsClaimed(info.Season))
                    {
                        _notificationGui.Show<UiLeagueResultMenu>().SetData(info);
                        // Increments one quest per league level, counting up from 1. For
                        // LeagueLevel 3, j runs 3, 2, 1, which gives reach_league_1,
                        // reach_league_2 and reach_league_3. A level of 0 or less increments
                        // nothing.
                        for (int j = info.LeagueLevel; j > 0; j--)
                        {
                            SharedLogicCommand.QuestModule.IncrementQuestByTypeSL($"reach_league_{info.LeagueLevel - j + 1}", 1);
                        }
                    }
                } 
                else 
                {
                    SharedLogicCommand.LeaguesModule.ClaimRewards(info);
                }
            }
            if (reserved) 
            {
                _leaguesClient.Login(_sharedLogic.PlayerId, _identityModule.PlayerName, "");
                return;
            }

            CheckLeagueOffer(playerInfo);
            // Unity does not start coroutines on an inactive object, so the timer is only armed
            // while active. OnEnable does not rearm it.
            if (gameObject.activeInHierarchy)
                StartSeasonCoroutine();
        }

        /// <summary>
        /// Adds a league offer only when the client is initialized and no league offer exists yet.
        /// The player must also be above league level 9, have under 300 score, and have less than
        /// two hours left in the season. For example, level 10, score 250 and 90 minutes left adds
        /// the offer, while level 9 never does.
        /// </summary>
        private void CheckLeagueOffer(LeaguePlayerInfo playerInfo)
        {
            if (!_leaguesClient.IsInitialized) return;
            if (!_offerModule.HasLeagueOffer())
            {
                TimeSpan timeToSeasonEnd = _leaguesClient.SeasonEnd - _sharedTime.Now;
                if (playerInfo.LeagueLevel > 9 && timeToSeasonEnd < new TimeSpan(2, 0, 0) && playerInfo.Score < 300)
                    SharedLogicCommand.SubmarineSpecialOffersModule.AddLagueOffer();
            }
        }

        /// <summary>
        /// Does nothing before initialization or once the season end has passed. Otherwise it
        /// replaces any pending timer with one that fires a second after the season end: with 3600
        /// s left it waits 3601 s.
        /// </summary>
        void StartSeasonCoroutine()
        {
            if (!_leaguesClient.IsInitialized) return;
            if (_leaguesClient.SeasonEnd < _sharedTime.Now) return;
            TimeSpan timeToSeasonEnd = _leaguesClient.SeasonEnd - _sharedTime.Now;
            if (_seasonCoroutine != null)
                StopCoroutine(_seasonCoroutine);
            _seasonCoroutine = StartCoroutine(WaitForSeasonEnd((float)timeToSeasonEnd.TotalSeconds + 1));
        }

        /// <summary>
        /// After the wait it clears the handle and logs in again, which can bring new player info
        /// and so a timer for the next season.
        /// </summary>
        IEnumerator WaitForSeasonEnd(float time)
        {
            yield return new WaitForSeconds(time);
            _seasonCoroutine = null;
            _leaguesClient.Login(_sharedLogic.PlayerId, _identityModule.PlayerName, "");
        }
        
        /// <summary>
        /// Mirrors the subscriptions made in Start.
        /// </summary>
        void OnDestroy()
        {
            _moneyModule.OnChangeAmount.Unsubscribe(OnResourcesChanged);
            _blueprintModule.AmountChanged.Unsubscribe(CheckUpgradesAttention);
            _submarineModule.OnChangeSelectedSubmarineIndex.Unsubscribe(OnSubmarineChanged);
            _leaguesClient.PlayerInfoUpdated -= OnPlayerInfoUpdated;
        }
    }
}
