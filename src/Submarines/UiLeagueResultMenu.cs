/*
 * Shows the end-of-season league result and lets the player claim its chest through a roulette.
 * SetData stores the season info, enables the captured-image effect and calls Init. Init injects
 * dependencies, spawns the roulette and wires its callbacks, arms the start button and fills the
 * rewards panel. Pressing start runs OpenBox, which claims the rewards through the shared-logic
 * command and spins the roulette once per reward index in a coroutine. Closing the roulette
 * reopens the boat menu and closes this notification.
 */
using System.Collections;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using GameActions;
using InspectorGadgets;
using DraviBex;
using DraviBex.CdnModules;
using DraviBex.ServerShared;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.SharedLogicClient.ViewableItems;
using DraviBex.UI;
using S;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiLeagueResultMenu : MonoBehaviour
    {
        [Dependency]
        private NotificationGui _notificationGui;
        [Dependency]
        private Gui _gui;
        [Dependency]
        private LeaguesModule _leaguesModule;
        [SerializeField]
        private UiSubmarineRouletteMechanic _roulette;
        [SerializeField]
        private Transform _rouletteContainer;
        [SerializeField]
        private Button _startRouletteButton;
        [SerializeField]
        private UiLeagueRewardMenu _rewardsPanel;
        [SerializeField]
        private Coffee.UIExtensions.UIEffectCapturedImage _capture;
        /// <summary>
        /// Set by SetData. While it is null, Season reports 0.
        /// </summary>
        private SeasonEndInfo _seasonEndInfo;
        /// <summary>
        /// Cleared before each spin in GenerateScroll and set by OnScrollFinished. The coroutine
        /// polls it every frame.
        /// </summary>
        private bool _isRewardClaimed;

        public int Season => _seasonEndInfo == null ? 0 : _seasonEndInfo.Season;

        private void Init()
        {
            // Fills the [Dependency] fields; _leaguesModule, _notificationGui and _gui are used
            // only after this call.
            ContainerHolder.Container.BuildUp(this);
            
            if (_roulette != null)
            {
                // _roulette holds the serialized prefab until this point; it is then replaced by
                // the spawned instance, which all later calls act on.
                _roulette = InitRulette();
            }
            
            if (_startRouletteButton != null)
            {
                _startRouletteButton.onClick.AddListener(OpenBox);
                _startRouletteButton.gameObject.SetActive(true);
            }

            // The rewards panel receives the same season info that OpenBox later claims.
            _rewardsPanel.SetDataRewards(_seasonEndInfo);
        }

        public void SetData(SeasonEndInfo seasonEndInfo)
        {
            _seasonEndInfo = seasonEndInfo;
            
            _capture.gameObject.SetActiveFast(true);

            Init();
        }
        
        private UiSubmarineRouletteMechanic InitRulette()
        {
            var inst = Instantiate(_roulette, _rouletteContainer);
            // OnClose is assigned, replacing any earlier value, while OnSetState is added to the
            // roulette's event.
            inst.OnClose = OnClose;
            inst.OnSetState += OnSetState;
            inst.SetState(ChestShopState.Reselect);

            return inst;
        }
        
        private void OnClose()
        {
            // Going back to Reselect also re-shows the rewards panel through OnSetState.
            _roulette.SetState(ChestShopState.Reselect);
            ToggleOtherPanels(true);
            if (_startRouletteButton != null)
            {
                // Clears the start button's listeners here as well, so it cannot trigger a second
                // claim after closing.
                _startRouletteButton.onClick.RemoveAllListeners();
            }
            _notificationGui.Close(this);
        }
        
        /// <summary>
        /// The rewards panel is hidden only while the roulette is Waiting. Any state not listed
        /// here leaves it as it is.
        /// </summary>
        private void OnSetState(ChestShopState state)
        {
            switch (state)
            {
                case ChestShopState.Reselect:
                    _rewardsPanel.gameObject.SetActive(true);
                    break;
                case ChestShopState.Waiting:
                    _rewardsPanel.gameObject.SetActive(false);
                    break;
                case ChestShopState.Reroll:
                    _rewardsPanel.gameObject.SetActive(true);
                    break;
            }
        }
        
        #region OPEN_BOX

        private void OpenBox()
        {
            // Closes the current top screen while the roulette runs; OnClose shows the boat menu
            // again.
            ToggleOtherPanels(false);
            if (_startRouletteButton != null)
            {
                // Clears and hides the button before claiming, so repeated clicks cannot claim
                // twice.
                _startRouletteButton.onClick.RemoveAllListeners();
                _startRouletteButton.gameObject.SetActive(false);
            }

            // The chest id comes from the leagues module and is passed to the roulette with the
            // "League" label.
            var rewardDef = _leaguesModule.GetRewardChest(_seasonEndInfo);
            _roulette.SetChestType(rewardDef.Id, "League");
            
            var boxContent = OpenRouletteBox(_seasonEndInfo);
            // On a null result the roulette never enters Waiting and no spin starts.
            if (boxContent == null)
            {
                return;
            }

            _roulette.SetState(ChestShopState.Waiting);
            StartCoroutine(GenerateScroll(boxContent));
        }

        public void ToggleOtherPanels(bool enable)
        {
            if (!enable)
            {
                if (_gui.TopScreen != null)
                    _gui.Close(_gui.TopScreen.gameObject);
            }
            else
            {
                _gui.Show<UiBoatMenuController>(GuiScreenType.Screen, false);
            }
        }

        private PirateBoxResult OpenRouletteBox(SeasonEndInfo seasonEndInfo)
        {
            var boxResult = SharedLogicCommand.LeaguesModule.ClaimRewards(seasonEndInfo);
            // The bonus soft value is passed to the roulette only when a result exists.
            if (boxResult != null) _roulette.SetBonusSoft(boxResult.BonusSoft);
            
            return boxResult;
        }
        
        
        /// <summary>
        /// Runs one spin per reward index. Bait rewards are inserted at the index, and the target
        /// position is shifted past them. For example, with possible rewards [A,B,C,D], bait [X,Y]
        /// and index 1, the items become [A,X,Y,B,C,D] and pos becomes 3, so the wheel stops on B.
        /// </summary>
        private IEnumerator GenerateScroll(PirateBoxResult boxContent)
        {
            for (var i = 0; i < boxContent.RewardIndices.Count; i++)
            {
                // Subscribed once per spin; OnScrollFinished unsubscribes itself, so only one
                // handler is active at a time.
                _roulette.ScrollFinished += OnScrollFinished;
                _isRewardClaimed = false;

                var pos = boxContent.RewardIndices[i];
                
                var items = new List<ChestsRewardDef>();
                items.AddRange(boxContent.PossibleRewards);
                
                items.InsertRange(pos, boxContent.BaitRewards);
                pos += boxContent.BaitRewards.Count;
                
                _roulette.GenerateRewardItems(items, pos);
                
                // Holds the coroutine, one frame at a time, until OnScrollFinished marks this
                // spin's reward as claimed.
                while (_isRewardClaimed == false)
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Unsubscribes first, shows the landed reward and enables the close button. Setting the
        /// flag lets GenerateScroll move on to the next index.
        /// </summary>
        private void OnScrollFinished(ChestsRewardDef rewardDef)
        {
            _roulette.ScrollFinished -= OnScrollFinished;
            _roulette.SetFinalReward(rewardDef);
            _isRewardClaimed = true;
            _roulette.SetCloseButtonState(true);
        }

        #endregion
    }
}
