/*
 * Runs the daily rewards window with a premium track. LoadRewards works out which week to show
 * from the last claimed day and takes a pooled item view for each of that week's definitions. It
 * fills each view from GetRewardVisualData, which compares that day with the claimed and current
 * days. Claiming swaps the daily panel for a reward panel that steps through the claimed chest
 * rewards, one per click. A premium purchase arrives through the module's event, returns all items
 * to the pool and reloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DraviBex.Chests;
using DraviBex.Localization;
using DraviBex.PremiumShop;
using DraviBex.SDK.ProductAdapter;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.Utils;
using CommonShared;
using Coffee.UIExtensions;
using DG.Tweening;
using DraviBex;
using DraviBex.SharedLogicClient;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityDI;

namespace Submarines
{
	public class UiSubmarineDailyReward : UiDailyRewards
	{
	    [SerializeField]
	    protected Button _adsButton;

	    [SerializeField]
	    protected Button _takeButton;
	    
	    [SerializeField]
	    private UiSubmarineDailyItem _itemPrefab;

	    [SerializeField]
	    protected RectTransform _dailyPanel;

	    [SerializeField]
	    protected RectTransform _rewardPanel;

	    [SerializeField]
	    protected RectTransform _rewardContainer;
	    
		[SerializeField]
		protected RectTransform _dailyRewardContainer;

	    [SerializeField]
	    protected string _styleChest = "chest_reward_new";

	    [SerializeField]
	    protected Button _onClose;
	    
	    [SerializeField]
	    protected Button _nextReward;

	    [SerializeField]
	    protected Button _nextView;

	    [SerializeField]
	    protected Button _buyPremiumButton;
	    
	    [SerializeField]
	    protected Text _descPremium;
	    
	    [SerializeField]
	    protected TextMeshProUGUI _WeekIndex;
	    
	    [SerializeField]
	    UIEffectCapturedImage _capture;
	    
	    [SerializeField]
	    Animator _captureAnim;

	    [Dependency]
	    private SharedTime _sharedTime;
	    
		[Dependency]
		protected Purchaser _purchaser;

		[Dependency]
		ChestsRewardVisualizer _rewardVisualizer;

		[Dependency]
		private DailyRewardsConcreteModule _dailyRewards;

		[Dependency]
		private ILocalization _localizationData;

	    [Dependency]
	    private Definitions _definitions;
	    
	    [Dependency]
	    private PremiumModule _premiumModule;

	    /// <summary>
	    /// CreatePool runs on a LoadRewards call that finds the pool empty, adding seven pooled items.
	    /// </summary>
	    private const int sizePool = 7;
	    /// <summary>
	    /// Inactive item views waiting for reuse; _activeItems holds the ones shown, and ClearItems
	    /// moves them back.
	    /// </summary>
	    private Queue<UiSubmarineDailyItem> _pool = new Queue<UiSubmarineDailyItem>();
	    private List<UiSubmarineDailyItem> _activeItems = new List<UiSubmarineDailyItem>();
		
	    /// <summary>
	    /// The claimed rewards being stepped through; countClick is the index of the next one to
	    /// show.
	    /// </summary>
	    private List<ChestsRewardDef> rewards = new List<ChestsRewardDef>();
	    private int countClick;
	    protected override void Start()
	    {
		    base.Start();
	        // Injection must run before the premium subscription below, which reads
	        // _premiumModule.
	        ContainerHolder.Container.BuildUp(this);
	        
	        _premiumModule.OnBuyPremium.Subscribe(OnBuyPremiumComplete);
	        if (_buyPremiumButton != null)
	        {
		        _buyPremiumButton.onClick.AddListener(OnTryToBuyPremium);
	        }
	    }


	    private void OnDestroy()
	    {
		    // Unsubscribing keeps the premium module from calling back into a destroyed view.
		    if (_premiumModule != null)
		    {
				_premiumModule.OnBuyPremium.Unsubscribe(OnBuyPremiumComplete);
		    }
		    
		    if (_buyPremiumButton != null)
		    {
			    _buyPremiumButton.onClick.RemoveAllListeners();
		    }
	    }

	    public void SetAdsButtonActive(bool isActive = true)
	    {
		    if (_adsButton != null)
		    {
			    _adsButton.gameObject.SetActive(isActive);
		    }
	    }

	    public override void LoadRewards()
	    {
		    // LoadRewards does not release items itself. A reload must run ClearItems first, as
		    // OnBuyPremiumComplete does, or the old items stay active next to the new ones.
		    if (_pool.Count == 0)
		    {
			    CreatePool();
		    }
		    
		    ContainerHolder.Container.BuildUp(this);

		    if (_buyPremiumButton != null)
		    {
			    // The premium purchase button and description show only while premium is not
			    // active at the shared time.
			    _buyPremiumButton.gameObject.SetActiveFast(!_premiumModule.IsPremiumActive(_sharedTime.Now));
		    }
		    
		    if (_descPremium != null)
		    {
			    _descPremium.gameObject.SetActiveFast(!_premiumModule.IsPremiumActive(_sharedTime.Now));
		    }
		    
		    // This is the next day to claim, or GetSingleRewardDefs() + 1 once that day reaches
		    // the number of definitions; for example, with 14 definitions and LastClaimedDay 5,
		    // day is 6.
		    var day = _dailyRewards.LastClaimedDay + 1 >= _dailyRewardsDefs.Count ?
			    _dailyRewards.GetSingleRewardDefs() + 1
			    : _dailyRewards.LastClaimedDay + 1;

		    var currentDailyReward = _dailyRewardsDefs.FirstOrDefault(a => a.Id == day.ToString());

		    // An unmatched day falls back to week 1, and all definitions of that week are shown,
		    // whatever their claim state.
		    var weekIndex = currentDailyReward?.WeekIndex ?? 1;

		    var dailyRewardDefs = _dailyRewardsDefs.FindAll(a => a.WeekIndex == weekIndex).ToList();
		    (_gameApi as DailyRewardGameApi).SetCurrentDay(SharedLogicCommand.DailyRewardModule.Refresh());
		    var currentDay = SharedLogicCommand.DailyRewardModule.Refresh();

		    for (var i = 0; i < dailyRewardDefs.Count; i++)
		    {
			    var dailyRewardDef = dailyRewardDefs[i];
			    
			    var rewardView = GetItemFromPool();
			    _activeItems.Add(rewardView);
			    
			    rewardView.gameObject.SetActive(true);
			    
			    rewardView.SetData(GetRewardVisualData(dailyRewardDef, currentDay));
		    }
		    
		    if (_capture != null)
		    {
			    _capture.gameObject.SetActiveFast(true);
		    }
	    }

	    private SubmarineDailyRewardsVisualData GetRewardVisualData(DailyRewardsDef dailyRewardDef,
		    int currentDay)
	    {
		    if (_dailyRewards == null)
		    {
			    ContainerHolder.Container.BuildUp(this);
		    }

		    // Definition ids must be numeric, because int.Parse throws otherwise.
		    var day = int.Parse(dailyRewardDef.Id);
		    
		    var data = new SubmarineDailyRewardsVisualData();

            var lastClaimedDay = _dailyRewards.LastClaimedDay;
            var lastClaimedPremDay = _dailyRewards.LastClaimedPremDay;

			// Default
            data.IsClaimed = day <= lastClaimedDay;
			data.IsAvailable = day == currentDay;
			// Maps the running day into 1–7: day 9 shows 2, and day 14 shows 7, not 0.
			data.Day = day % 7 == 0 ? 7 : day % 7;

		    var color = default(Color);
		    // The color keeps its default unless the hex string parses.
		    if (ColorUnitls.HexToColor(dailyRewardDef.Color, ref color))
		    {
			    data.Color = color;
		    }
			
			data.Description = _localizationData.Get(dailyRewardDef.RewardId);
			// Both reward ids must exist in ChestsRewardDefDict, or the indexer throws
			// KeyNotFoundException.
			data.defaultReward = _definitions.ChestsRewardDefDict[dailyRewardDef.RewardId];
            data.premiumReward = _definitions.ChestsRewardDefDict[dailyRewardDef.PremiumRewardId];
            // A premium reward is claimable for any unclaimed premium day up to the current one;
            // with lastClaimedPremDay 3 and currentDay 5, days 4 and 5 qualify.
            data.IsAvailablePrem = day > lastClaimedPremDay && !(day > currentDay);
            data.IsClaimedPrem = day <= lastClaimedPremDay;
            data.IsHasPrem = _premiumModule.IsPremiumActive(_sharedTime.Now);
            return data;
	    }
	    
	    public override void OnClaimClick()
	    {
		    // The panels switch only when Claim reports success; the claimed rewards are then read
		    // from the game API.
		    if (_gameApi.Claim(false))
		    {
			    if (_dailyPanel != null)
			    {
				    _dailyPanel.gameObject.SetActive(false);
			    }

			    if (_rewardPanel != null)
			    {
				    _rewardPanel.gameObject.SetActive(true);
			    }
			    
				SetData((_gameApi as DailyRewardGameApi)._rewardDefs);
		    }
	    }

	    public override void OnBack()
	    {
		    // Plays the close animation, then closes through the notification GUI 0.5 seconds
		    // later.
		    _captureAnim.SetBool("Close", true);
		    Invoke(nameof(Close), 0.5f);
	    }
	   
	    private void Close()
	    {
		    _notificationGui.Close(this);
	    }
	    
	    private void SetData(List<ChestsRewardDef> rewardDefs)
	    {
		    rewards = rewardDefs;
		    
		    countClick = 0;
		    OnNextReward();
	    }

	    public void OnNextReward()
	    {
		    foreach (Transform child in _rewardContainer.transform) {
			    Destroy(child.gameObject);
		    }

		    _rewardVisualizer = ContainerHolder.Container.Resolve<ChestsRewardVisualizer>();
		    
		    // The next button shows while rewards remain after this one, and the close button
		    // otherwise; with three rewards, the first two views offer next and the third offers
		    // close.
		    SetNextButton(rewards.Count > countClick + 1);
		    
		    var rewardView = _rewardVisualizer.GetRewardView(rewards[countClick], _styleChest);
		    _rewardContainer.AddChild(rewardView.transform);
				
		    countClick++;
	    }

	    private void SetNextButton(bool active)
	    {
		    AnimButton(_nextReward, active);
		    AnimButton(_onClose, !active);
	    }

	    private void AnimButton(Button button, bool isShow)
	    {
		    // Acts only when the active state must change: the button is toggled at once and its
		    // scale tweened toward one or zero over 0.5 seconds.
		    Vector3 toPos= isShow ? Vector3.one : new Vector3(0,0,0);
		    
		    if (button != null && button.gameObject.activeInHierarchy != isShow)
		    {
			    button.gameObject.SetActiveFast(isShow);
			    button.transform.DOScale(toPos, 0.5f);
		    }
	    }
	    
	    private void OnTryToBuyPremium()
	    {
		    // Buys the SKU of the premium_30 shop item; completion comes back through
		    // OnBuyPremiumComplete.
		    var skuId = _definitions.PremiumShopItemDefDict["premium_30"];
		    
		    if (skuId != null)
		    {
			    _purchaser.BuyProductID(skuId.SkuId);
		    }
	    }

	    private void OnBuyPremiumComplete()
	    {
		    ClearItems();
		    	    
		    LoadRewards();
	    }
	    
	    private void ClearItems()
	    {   
		    _activeItems.ForEach(m =>
		    {
			    m.gameObject.SetActive(false);
			    _pool.Enqueue(m);
		    });
		    
		    _activeItems.Clear();
	    }
		
	    private void CreatePool() {
		    for (int i = 0; i < sizePool; i++) {
			    CreateItem();
		    }
	    }
		
	    private UiSubmarineDailyItem CreateItem() {
		    var item = Instantiate(_itemPrefab, _dailyRewardContainer);
		    item.gameObject.SetActive(false);
		    _pool.Enqueue(item);
		    return item;
	    }
		
	    private UiSubmarineDailyItem GetItemFromPool() {
		    if (_pool.Count > 0) {
			    return _pool.Dequeue();
		    }
		    // With the pool empty, a new item is created into the queue and dequeued straight
		    // away.
		    CreateItem();
		    return _pool.Dequeue();
	    }
	}
}
