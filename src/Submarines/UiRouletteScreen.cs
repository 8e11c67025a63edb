/*
 * Runs the key-paid chest roulette screen. It lists purchasable boxes, opens one (paid with keys
 * or free after a rewarded ad) through the shared-logic roulette command, and animates each reward
 * on the roulette mechanic. A coroutine waits on flags that the scroll-finished callback sets. It
 * can also open ten boxes at once and show the combined rewards in a dialog. _lastBox remembers
 * the last opened box so reroll and pack-opening repeat it, and key or purchase events refresh
 * every box button's affordable look.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityDI;
using DraviBex.ServerShared;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using UnityEngine;
using UnityEngine.UI;
using DraviBex.Utils;
using S;
using UnityEngine.Assertions;
using UnityEngine.Events;

namespace Submarines
{
    public partial class UiRouletteScreen : MonoBehaviour
    {
        /// <summary>
        /// Number of boxes in one pack; a pack costs ten times the box price, e.g. 15 keys per box
        /// gives 150.
        /// </summary>
        private const int PACK_OF_BOXES_AMOUNT = 10;
        [Dependency]
        private Gui _gui;
        [Dependency]
        private SubmarineRouletteModule _concreteRouletteModule;
        [Dependency]
        private RouletteEventsModule _rouletteEventsModule;
        [Dependency]
        private SubmarinePremiumShopModule _premiumShop;
        [Dependency]
        private Definitions _definitions;
        [Dependency]
        private AdsManager _adsManager;
        [Dependency]
        private DraviBex.Localization.ILocalization _localization;
        [SerializeField]
        private DraviBex.Chests.UiRouletteMechanic _roulette;
        [SerializeField]
        private Transform _rouletteContainer;
        [SerializeField]
        private GameObject _pirateBoxItem;
        [SerializeField]
        private Transform _chestContainer;
        [SerializeField]
        private RectTransform _shop;
        [SerializeField]
        private UIColorButtonPrice _keys;
        /// <summary>
        /// The injected submarine roulette module, held through its base type; it supplies the key
        /// balance and key-change events.
        /// </summary>
        private RouletteModule _rouletteModule;
        private List<UiRouletteBoxItem> allBox = new List<UiRouletteBoxItem>();
        /// <summary>
        /// Set only after a box opens successfully; reroll, pack opening and the reroll button
        /// prices all read it.
        /// </summary>
        private PirateBoxChestDef _lastBox;
        private ChestShopState _currentState;
        /// <summary>
        /// Cleared before each spin and set by OnScrollFinished; GenerateScroll waits on it before
        /// moving on.
        /// </summary>
        private bool _isRewardClaimed;
        /// <summary>
        /// In a multi-reward box, GenerateScroll waits for this flag after each spin and clears it
        /// again.
        /// </summary>
        private bool _continue;

        private void Awake()
        {
            // Injects the [Dependency] fields, which every later step relies on.
            ContainerHolder.Container.BuildUp(this);

            _rouletteModule = _concreteRouletteModule;
            _premiumShop.OnPurchase.Subscribe(UpdateButtons);
        }

        void Start()
        {
            // Replaces the serialized prefab reference with a live instance, so later calls reach
            // the clone.
            _roulette = Instantiate(_roulette, _rouletteContainer);

            // Closing returns to the box list, reroll opens _lastBox again, and multi-reroll opens
            // a pack of that box.
            _roulette.OnClose = BackToChestsTab;
            _roulette.OnReroll = Reroll;
            _roulette.OnMultiReroll = OpenPackOfBoxes;

            SetState(ChestShopState.Default);
            GenerateChests();

            // Shows the current key balance now; OnKeysChanged keeps it current afterwards.
            _keys.SetPrice(MoneyType.Keys, _rouletteModule.Keys);
            _rouletteModule.OnKeysChanged.Subscribe(OnKeysChanged);
        }

        private void OnDestroy()
        {
            _rouletteModule.OnKeysChanged.Unsubscribe(OnKeysChanged);
            _premiumShop.OnPurchase.Unsubscribe(UpdateButtons);
        }

        private void OnKeysChanged()
        {
            _keys.SetPrice(MoneyType.Keys, _rouletteModule.Keys);
        }

        public void Reroll()
        {
            OpenBox(_lastBox);
        }

        public void BackToChestsTab()
        {
            SetState(ChestShopState.Default);
        }


        #region PackOfBox

        public void OpenPackOfBoxes()
        {
            // Needs the full price of ten boxes up front; otherwise the key store message appears
            // and no box opens.
            if (!HaveMoneyForCost(_lastBox.CostKeys * PACK_OF_BOXES_AMOUNT))
            {
                BankOpenKeyPacks("BoxShop");
                return;
            }

            var packOfRewards = new List<ChestsRewardDef>();
            int bonus = 0;

            // Each box is opened separately as a paid box; a null result adds no bonus and no
            // rewards.
            for (int i = 0; i < PACK_OF_BOXES_AMOUNT; i++)
            {
                var boxContent = OpenRouletteBox(_lastBox.Id, false);

                if (boxContent != null)
                {
                    bonus += boxContent.BonusSoft;

                    // Only the won entries are collected, found through RewardIndices in
                    // PossibleRewards; bait rewards are not included.
                    foreach (var index in boxContent.RewardIndices)
                    {
                        var item = boxContent.PossibleRewards[index];

                        packOfRewards.Add(item);
                    }
                }
            }



            // A pack skips the roulette animation; the dialog shows the results and the screen
            // goes straight back to the box list.
            OpenPackResultScreen(packOfRewards, bonus);
            SetState(ChestShopState.Default);
        }

        private void OpenPackResultScreen(List<ChestsRewardDef> rewards, int bonus)
        {
            // Any open result dialog is closed first, so repeating a pack shows a fresh one.
            _gui.Close<UiRoulettePackResultScreen>();

            var rouletteResult = _gui.Show<UiRoulettePackResultScreen>(DraviBex.UI.GuiScreenType.Dialog, false);
            // Passes the pack price and OpenPackOfBoxes itself, so the dialog can trigger another
            // pack of the same box.
            rouletteResult.SetData(rewards, bonus, _lastBox.CostKeys * PACK_OF_BOXES_AMOUNT, OpenPackOfBoxes);
        }

        #endregion




        public bool HaveMoneyForCost(int costKeys)
        {
            // Compares against the live key balance; a cost of zero is always affordable.
            return _rouletteModule.Keys >= costKeys;
        }

        private void OnBoxBuyClicked(PirateBoxChestDef box)
        {
            OpenBox(box);
        }

        private void GenerateChests()
        {
            // Boxes whose id contains "ultra" get no list entry.
            foreach (var box in GetBoxes().Where(b => !b.Id.Contains("ultra")))
            {
                var go = Instantiate(_pirateBoxItem, _chestContainer);
                var item = go.GetComponent<UiRouletteBoxItem>();

                // The ad readiness is read once, when the item is created.
                item.Initialize(box, _adsManager.IsReady("rewardedVideo"));
                item.BoxBuyClicked += OnBoxBuyClicked;
                item.BoxForFreeClicked += OnFreeBoxClicked;
                item.SetViewButton(HaveMoneyForCost(box.CostKeys));
                go.SetActive(true);

                // Kept so UpdateButtons can refresh every entry's affordability later.
                allBox.Add(item);
            }

            // The template stays in the container, so it is hidden once the clones exist.
            _pirateBoxItem.gameObject.SetActive(false);
        }

        private void SetState(ChestShopState state)
        {
            _currentState = state;
            _roulette.SetState(state);

            // The box list is visible only in Default; the roulette mechanic gets every state
            // first.
            switch (state)
            {
                case ChestShopState.Default:
                    _shop.gameObject.SetActive(true);
                    break;

                case ChestShopState.OpenBox:
                    _shop.gameObject.SetActive(false);
                    break;

                case ChestShopState.DefaultPlus:
                    _shop.gameObject.SetActive(false);
                    break;

                default:
                    _shop.gameObject.SetActive(false);
                    break;
            }
        }

        private void UpdateButtons()
        {
            foreach (var box in allBox)
            {
                box.SetViewButton(HaveMoneyForCost(box.Box.CostKeys));
            }
        }

        /// <summary>
        /// Expects the roulette instance to be a UiSubmarineRouletteMechanic. A failed open returns
        /// false and leaves _lastBox and the state unchanged; the ad path uses the return value to
        /// decide on the cooldown.
        /// </summary>
        private bool OpenBox(PirateBoxChestDef box, bool free = false)
        {
            (_roulette as UiSubmarineRouletteMechanic).SetChestType(box.Id, free ? "Free" : "Shop");

            var boxContent = OpenRouletteBox(box.Id, free);
            if (boxContent == null)
                return false;

            _lastBox = box;

            SetState(ChestShopState.OpenBox);
            StartCoroutine(GenerateScroll(boxContent));
            return true;
        }

        private IEnumerator GenerateScroll(PirateBoxResult boxContent)
        {
            // A box with more than one reward index spins once per reward and waits for _continue
            // between spins.
            bool multiroll = boxContent.RewardIndices.Count > 1;

            _continue = false;

            for (int i = 0; i < boxContent.RewardIndices.Count; i++)
            {
                // OnScrollFinished removes itself, so each spin has exactly one subscription.
                _roulette.ScrollFinished += OnScrollFinished;

                _isRewardClaimed = false;

                var rewardIndex = boxContent.RewardIndices[i];

                List<ChestsRewardDef> items = new List<ChestsRewardDef>();

                items.AddRange(boxContent.PossibleRewards);
                // The strip is PossibleRewards with BaitRewards inserted before the won entry, and
                // the index is shifted so it still points at that entry. For example, [A,B,C,D]
                // with index 2 and baits [X,Y] becomes [A,B,X,Y,C,D] with index 4, which is still
                // C.
                items.InsertRange(rewardIndex, boxContent.BaitRewards);
                rewardIndex += boxContent.BaitRewards.Count;

                _roulette.GenerateRewardItems(items, rewardIndex);

                while (!_isRewardClaimed)
                    yield return null;

                // Runs after OnScrollFinished has enabled the close button, so in a multi-reward
                // box the button is hidden again until all spins end.
                _roulette.SetCloseButtonState(!multiroll);

                while (multiroll && !_continue)
                    yield return null;
                _continue = false;
            }

            // A multi-reward box goes back to the plain list; a single reward goes to DefaultPlus.
            if (multiroll)
                SetState(ChestShopState.Default);
            else
                SetState(ChestShopState.DefaultPlus);


            yield break;
        }

        public PirateBoxResult OpenRouletteBox(string boxId, bool free)
        {
            // The shared-logic command decides the result; null means nothing was opened and
            // nothing else happens here.
            var boxContent = SharedLogicCommand.RouletteModule.OpenBox(boxId, free);
            if (boxContent == null)
                return null;

            (_roulette as UiSubmarineRouletteMechanic).SetBonusSoft(boxContent.BonusSoft);
            // Counts one opened chest per box, so a pack adds ten.
            SharedLogicCommand.QuestModule.IncrementQuestByTypeSL("open_chests", 1);

            // Opening spends keys, so every box button's affordability is refreshed.
            UpdateButtons();

            return boxContent;
        }


        public void OpenKeysShop()
        {
            UiPremiumShopMenu premShop = _gui.Show<UiPremiumShopMenu>(GuiScreenType.Screen);
            // The Keys tab is selected at the end of the frame, after the screen has been shown.
            CoroutineUtil.WaitForEndFrame(premShop, () => { premShop.SelectTab("Keys"); });
        }

        public void OnFreeBoxClicked(PirateBoxChestDef box)
        {
            // When the "freeChest" ad is not ready, the click does nothing.
            if (_adsManager.IsReady("freeChest"))
            {
                _adsManager.ShowAd(() => OnAdsShown(box), "freeChest");
            }
        }

        private List<PirateBoxChestDef> GetBoxes()
        {
            return _definitions.PirateBoxChestDefs;
        }

        private void OnAdsShown(PirateBoxChestDef box)
        {
            if (!_rouletteEventsModule.AdsCooldownPassed)
            {
                UnityEngine.Debug.LogWarning("In ads cooldown " + _rouletteEventsModule.GetAdsCooldown());
                return;
            }

            // The cooldown is checked after the ad has played, so a view during cooldown grants no
            // box.
            // The cooldown timestamp is set only after a free box was actually opened.
            if (OpenBox(box, true))
                StartAdsCooldown();
        }



        private void StartAdsCooldown()
        {
            SharedLogicCommand.RouletteEventsModule.SetAdsTimeStamp();
        }

        public void BankOpenKeyPacks(string type)
        {
            // Shows a one-button localized message; no purchase is made here.
            MessageBoxScreen.Show(new MessageBoxDef
            {
                Caption = _localization.Get("KeyStore"),
                Description = _localization.Get("KeyStoreDescription"),

                ButtonALabel = _localization.Get("OK"),
            });
        }

        private void OnScrollFinished(ChestsRewardDef rewardDef)
        {
            // Detached right away so the next spin's subscription is the only one.
            _roulette.ScrollFinished -= OnScrollFinished;
            _roulette.SetFinalReward(rewardDef);
            // Releases GenerateScroll from its wait loop.
            _isRewardClaimed = true;
            _roulette.SetCloseButtonState(true);

            _roulette.SetRerollButtonView(_lastBox.CostKeys, false, HaveMoneyForCost(_lastBox.CostKeys));
            // Both reroll buttons show their price and whether the balance covers it; e.g. with
            // 100 keys and a 15-key box, the single reroll is enabled and the 150-key pack is not.
            _roulette.SetRerollButtonView(_lastBox.CostKeys * PACK_OF_BOXES_AMOUNT, true, HaveMoneyForCost(_lastBox.CostKeys * PACK_OF_BOXES_AMOUNT));
        }
    }
}
