/*
 * Runs the level-up notification and its chest roulette. SetData fills the title, the new and
 * previous level numbers and rank icons, and stores the chest and level. The take button calls
 * OpenBox, which opens the chest through shared logic, records the level as claimed and spins the
 * roulette per reward index. After a spin an ad button may appear. Watching the ad reopens the box
 * with the reroll source. Closing resets the roulette, shows the boat menu again and closes the
 * notification.
 */
using System.Collections;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using GameActions;
using ListDesign;
using DraviBex;
using DraviBex.CdnModules;
using DraviBex.ServerShared;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiLevelUpScreen : MonoBehaviour
    {
        [Dependency]
        private Gui _gui;
        [Dependency]
        private NotificationGui _notificationGui;
        [Dependency]
        private DraviBex.Localization.ILocalization _localizationData;
        [Dependency]
        private SpritesDatabase _spritesDatabase;
        [Dependency]
        private AdsManager _adsManager;
        [SerializeField]
        private Button _takeButton;
        [SerializeField]
        private UiSubmarineRouletteMechanic _roulette;
        [SerializeField]
        private Transform _rouletteContainer;
        [SerializeField]
        private TextMeshProUGUI _titlePanelText;
        [SerializeField]
        private TextMeshProUGUI _titlePanelTextBig;
        [SerializeField]
        private TextMeshProUGUI _levelText;
        [SerializeField]
        private TextMeshProUGUI _levelOld;
        [SerializeField]
        private Image _rankIcon;
        [SerializeField]
        private Image _rankOld;
        [SerializeField]
        private Coffee.UIExtensions.UIEffectCapturedImage _capture;
        [SerializeField]
        private GameObject _levelUpPanel;
        /// <summary>
        /// Set in SetData; OpenBox reads its Id, so SetData must run before the take button is
        /// pressed.
        /// </summary>
        private PirateBoxChestDef _box;
        private int _levelToClaim;
        /// <summary>
        /// False from Awake and set once an ad has been watched. It switches the open source to the
        /// reroll name and keeps the ad button hidden after later spins.
        /// </summary>
        private bool _isAdsShow;
        /// <summary>
        /// Cleared before each spin and set by OnScrollFinished; GenerateScroll polls it every
        /// frame.
        /// </summary>
        private bool _isRewardClaimed;

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            _takeButton.onClick.AddListener(OpenBox);

            // The prefab reference is replaced by the spawned instance, and every later roulette
            // call uses that instance.
            _roulette = Instantiate(_roulette, _rouletteContainer);
            _roulette.OnClose = OnClose;
            _roulette.OnSetState += OnSetState;
            _roulette.SetState(ChestShopState.Reselect);
            
            // The roulette's ad action leads to OnFreeBoxClicked.
            _roulette.OnAdsAction = OnFreeBoxClicked;
            _isAdsShow = false;
        }

        public void SetData(int level, PirateBoxChestDef box)
        {
            _titlePanelText.text = _localizationData.Get("LevelUpLabel");
            _titlePanelTextBig.text = _titlePanelText.text;
            _box = box;
            _levelToClaim = level;
            _levelText.text = level.ToString();
            // For level 5 this shows "4" as the old level and loads sprites "Rank5" and "Rank4".
            _levelOld.text = (level - 1).ToString();

            _rankIcon.sprite = _spritesDatabase.GetSprite("Rank" + level);
            _rankOld.sprite = _spritesDatabase.GetSprite("Rank" + (level - 1));

            _capture.gameObject.SetActiveFast(true);
        }

        private void OpenBox()
        {
            ToggleOtherPanels(false);
            
            var boxContent = OpenRouletteBox(_box.Id);
            // The top screen was just closed, so on a null result OnClose restores the boat menu
            // and dismisses the notification.
            if (boxContent == null)
            {
                OnClose();
                return;
            }

            _roulette.SetState(ChestShopState.Waiting);
            StartCoroutine(GenerateScroll(boxContent));
        }

        /// <summary>
        /// Same scheme as the league result menu. With possible rewards [A,B,C], bait [X] and index
        /// 2, the items become [A,B,X,C] and pos becomes 3, landing on C.
        /// </summary>
        private IEnumerator GenerateScroll(PirateBoxResult boxContent)
        {
            for (var i = 0; i < boxContent.RewardIndices.Count; i++)
            {
                _roulette.ScrollFinished += OnScrollFinished;
                _isRewardClaimed = false;

                var pos = boxContent.RewardIndices[i];

                var items = new List<ChestsRewardDef>();
                items.AddRange(boxContent.PossibleRewards);

                items.InsertRange(pos, boxContent.BaitRewards);
                pos += boxContent.BaitRewards.Count;

                _roulette.GenerateRewardItems(items, pos);

                while (_isRewardClaimed == false)
                {
                    yield return null;
                }
            }
        }

        private void OnScrollFinished(ChestsRewardDef rewardDef)
        {
            _roulette.ScrollFinished -= OnScrollFinished;
            _roulette.SetFinalReward(rewardDef);
            _isRewardClaimed = true;
            _roulette.SetCloseButtonState(true);
            // The ad offer appears only if no ad has been watched yet and the "rewardedVideo" ad
            // is ready.
            _roulette.SetAdsButtonActive(_isAdsShow == false && _adsManager.IsReady("rewardedVideo"));
        }
        
        private PirateBoxResult OpenRouletteBox(string boxId)
        {
            // The source name is "Levelup", or "LevelupReroll" after an ad.
            var boxContent = SharedLogicCommand.RouletteModule.OpenBoxTyped(boxId, "Levelup" + (_isAdsShow ? "Reroll" : ""));
            if (boxContent == null)
            {
                return null;
            }
            // The level claim, the bonus and the "open_chests" quest step are recorded only when
            // the box opened successfully.
            SharedLogicCommand.ExperienceModule.LevelClaimed(_levelToClaim);
            _roulette.SetBonusSoft(boxContent.BonusSoft);
            _roulette.SetChestType(_box.Id, "Level UP");
            SharedLogicCommand.QuestModule.IncrementQuestByTypeSL("open_chests", 1);
            
            return boxContent;
        }
        
        private void OnSetState(ChestShopState state)
        {
            // The level-up panel is visible only in Reselect; every other state hides it.
            switch (state)
            {
                case ChestShopState.Reselect:
                    _levelUpPanel.SetActive(true);
                    break;
                case ChestShopState.Waiting:
                    _levelUpPanel.SetActive(false);
                    break;
                case ChestShopState.Reroll:
                    _levelUpPanel.SetActive(false);
                    break;
                default:
                    _levelUpPanel.SetActive(false);
                    break;
            }
        }

        private void OnClose()
        {
            _roulette.SetState(ChestShopState.Reselect);
            ToggleOtherPanels(true);
            _notificationGui.Close(this);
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

        private void OnDestroy()
        {
            // Removes the take button listener added in Awake.
            _takeButton.onClick.RemoveAllListeners();
        }

        #region ADDITIONAL_REWARD

        public void OnFreeBoxClicked()
        {
            // If the "bonusLevelUpChest" ad is not ready, the click does nothing.
            if (_adsManager.IsReady("bonusLevelUpChest"))
                _adsManager.ShowAd(() => OnAdsShown(), "bonusLevelUpChest");
        }

        private void OnAdsShown()
        {
            // The flag is set before OpenBox so OpenRouletteBox uses the reroll source name.
            _isAdsShow = true;
            OpenBox();
        }
        #endregion

    }
}
