/*
 * ShowRewards reads the premium state once and fills the level progress and two reward items from
 * the battle results module. Each item carries its own take and buy actions. Take sends the claim
 * command for the match id. Buy premium closes this page, opens the premium shop and subscribes a
 * one-shot handler. When that shop closes, the handler shows the result menu again.
 */
using System;
using DraviBex.Localization;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using DraviBex.Utils;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    /// <summary>
    /// The result screen's rewards page: the experience the match brought, the plain and the
    /// premium reward, and the close button.
    /// </summary>
    public class UiBattleRewardsPanel : MonoBehaviour
    {
        [Dependency]
        private PremiumModule _premiumModule;
        [Dependency]
        private BattleResultsModule _battleResultsModule;
        [Dependency]
        private SharedTime _sharedTime;
        [Dependency]
        private ILocalization _localization;
        [Dependency]
        private Gui _gui;
        [SerializeField]
        private Button _closeButton;
        [SerializeField]
        private UiBattleLevelProgress _levelProgress;
        [SerializeField]
        private UiBattleRewardItem _rewardItem;
        [SerializeField]
        private UiBattleRewardItem _premiumRewardItem;

        public event Action OnClickClose;

        private void Awake()
        {
            // BuildUp fills the [Dependency] fields that ShowRewards and GetItemData use, so it
            // has to run before either of them.
            ContainerHolder.Container.BuildUp(this);
            _closeButton.onClick.AddListener(OnCloseClick);
        }

        private void OnDestroy()
        {
            _closeButton.onClick.RemoveListener(OnCloseClick);
        }

        private void OnCloseClick()
        {
            // With no subscriber the event is null, so the check keeps a click from throwing.
            if (OnClickClose != null)
            {
                OnClickClose();
            }
        }

        public void ShowRewards()
        {
            // Premium is judged at the shared time now, and this one flag goes to the progress bar
            // and both items so they agree.
            var hasPremium = _premiumModule.IsPremiumActive(_sharedTime.Now);
            _levelProgress.SetData(hasPremium, _battleResultsModule.Result);
            _rewardItem.SetData(GetItemData(false, hasPremium));
            // With hasPremium false, the plain item shows its take button (false equals false) and
            // the premium item shows the buy button. With it true, only the premium item shows
            // take.
            _premiumRewardItem.SetData(GetItemData(true, hasPremium));
        }

        private BattleRewardItemRenderData GetItemData(bool isPremium, bool hasPremium)
        {
            var result = _battleResultsModule.Result;
            // Money, points and experience all come from the same result, with isPremium picking
            // the plain or premium amount.
            return new BattleRewardItemRenderData
            {
                Title = _localization.Get(isPremium ? "BattleRewardPremium" : "BattleReward"),
                RewardMoney = _battleResultsModule.RewardMoney(result, isPremium).ToString(),
                RewardPts = _battleResultsModule.RewardPoints(result, isPremium).ToString(),
                RewardExp = _battleResultsModule.RewardExperience(result, isPremium).ToString(),
                Win = result.Win,
                IsPremium = isPremium,
                HasPremium = hasPremium,
                BattleResultData = result,
                OnTake = item => SharedLogicCommand.BattleResultsModule.ClaimReward(item.BattleResultData.MatchId),
                OnBuyPremium = OnBuyPremium
            };
        }

        /// <summary>
        /// The result screen closes for the premium tab of the shop and shows again, with the
        /// match's reward, once the shop closes.
        /// </summary>
        private void OnBuyPremium()
        {
            // Fires OnClickClose first, so listeners close the result screen before the shop
            // opens.
            OnCloseClick();
            var premShop = _gui.Show<UiPremiumShopMenu>(GuiScreenType.Screen, false);
            // The tab is selected only after the end of the frame, not right after Show returns.
            premShop.WaitForEndFrame(() => { premShop.SelectTab("PremiumSub", false); });
            // The delegate is declared as null first so the lambda can refer to itself and
            // unsubscribe.
            Action<GameObject, ScreenEvent> reopen = null;
            reopen = (screen, screenEvent) =>
            {
                // Events from other screens, or other events from the shop, are ignored and leave
                // the handler subscribed.
                if (screen == premShop.gameObject && screenEvent == ScreenEvent.DidClose)
                {
                    // Unsubscribing before reopening makes the handler run once for each buy
                    // click.
                    _gui.OnScreenEvent -= reopen;
                    ContainerHolder.Container.Resolve<NotificationGui>().Show<UiBattleResultMenu>().ShowResults();
                }
            };
            _gui.OnScreenEvent += reopen;
        }
    }
}
