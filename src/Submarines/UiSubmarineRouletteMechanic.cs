/*
 * Chest roulette view for submarines. It stores the chest id, source and bonus soft amount its
 * caller sets, shows a localized chest name, and builds the final reward view through the rewards
 * visualizer. It also sets up the single and ten-box reroll buttons, priced in keys. Its click
 * handlers raise the inherited reroll and ad events. SetState shows or hides the reel, cursor,
 * reward and main screen panel for each roulette phase, then raises OnSetState.
 */
using System;
using Content.Source.Forge;
using DraviBex.Chests;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using S;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityDI;
using DraviBex;

namespace Submarines
{
    public class UiSubmarineRouletteMechanic : UiRouletteMechanic
    {
        [Header("BonusSoft")]
        [SerializeField]
        private GameObject _finalRewardBonusSoft;
        [SerializeField]
        private TextMeshProUGUI _bonusSoftText;
        [SerializeField]
        private Image _bonusSoftIcon;
        [SerializeField]
        private Button _adsButton;
        [SerializeField]
        private TextMeshProUGUI _nameChest;
        [SerializeField]
        private string _style;
        [SerializeField]
        private RectTransform _rewardContainer;


        public int BonusSoft { get; private set; }
        public string ChestSource { get; private set; }
        private string _boxId;

        public string BoxId => _boxId;

        [Dependency]
        private Gui _gui;
        [Dependency]
        ChestsRewardVisualizer _rewardVisualizer;
        
        
        public void SetBonusSoft(int bonusSoft)
        {
            BonusSoft = bonusSoft;
            // Shows the bare number formatted with the current culture, the same as
            // bonusSoft.ToString().
            _bonusSoftText.text = string.Format("{0}", bonusSoft);
        }

        public void SetChestType(string boxId, string chestSource)
        {
            ChestSource = chestSource;
            _boxId = boxId;
            // The chest name comes from the id alone; chestSource is only stored and exposed
            // through its property.
            SetTextChest(boxId);
        }

        private void SetTextChest(string textChest)
        {
            if (_nameChest == null) return;
            // The suffix checks don't overlap, so the id's ending picks the type, and any other
            // ending stays common. An id ending in "league_ultra" gives the key
            // "league_ultraRoulette", and "box_small" gives "commonRoulette".
            var typeChest = "common";
            if (textChest.EndsWith("epic")) typeChest ="epic";
            if (textChest.EndsWith("advanced")) typeChest ="advanced";
            if (textChest.EndsWith("ultra")) typeChest ="ultra";
            var league = "";
            if (textChest.Contains("league")) league = "league_";
            _nameChest.text = ContainerHolder.Container.Resolve<ILocalization>().Get(league + typeChest+"Roulette");
        }

        public override void SetFinalReward(ChestsRewardDef rewardDef)
        {
            // Destroy takes effect at the end of the frame, so the loop still visits every old
            // child, and all of them are gone before the next frame renders.
            foreach (Transform child in _rewardContainer.transform)
                Destroy(child.gameObject);
            _finalReward.gameObject.SetActive(true);
            // Resolved from the container on every call, replacing whatever was injected.
            _rewardVisualizer = ContainerHolder.Container.Resolve<ChestsRewardVisualizer>();
            var reward = _rewardVisualizer.GetRewardView(rewardDef, _style);
            _rewardContainer.AddChild(reward.transform);


        }
        /// <summary>
        /// Both start as empty delegates, so invoking them never hits null. SetRerollButtonView
        /// overwrites both.
        /// </summary>
        public UnityAction RerollPackButton = delegate { };
        public UnityAction RerollButton = delegate { };
        
        public void OnRerollClick()
        {
            if (OnReroll != null)OnReroll();
        }
        
        public void OnMultiRerollClick()
        {
            if (OnMultiReroll != null) OnMultiReroll();
        }

        public void OnAdslClick()
        {
            // The close and ad buttons are hidden before the ad event fires, so the ad button
            // can't be pressed again from this view.
            SetCloseButtonState(false);
            SetAdsButtonActive(false);
            if (OnAdsAction != null) OnAdsAction();
        }
        
        public override void SetRerollButtonView(int keyCount, bool isMulti,  bool active = false)
        {
            // Any handler assigned to these fields from outside is replaced here by this class's
            // click methods.
            RerollPackButton = OnMultiRerollClick;
            RerollButton = OnRerollClick;
            var localization = ContainerHolder.Container.Resolve<ILocalization>();
            var view = isMulti ? _rerollPackButtonView : _rerollButtonView;
            var button = isMulti ? RerollPackButton : RerollButton;
            // The multi view opens 10 boxes and the single view 1. When active, the label is the
            // count followed by the localized OpenMoreButtonLabel text. The price shows keyCount
            // keys in both states.
            var boxCount = isMulti ? 10 : 1;
            if (view != null)
            {
                view.gameObject.SetActive(true);
                view.SetPrice(new PriceDef { CurrencyAmount = keyCount, CurrencyType = MoneyType.Key });
                if (active)
                {
                    view.OnClickEvent = button;
                    view.ColorButton = ButtonColor.Yellow;
                    view.Name = boxCount + " " + localization.Get("OpenMoreButtonLabel");
                }
                else
                {
                    // When inactive, the button turns red, and a click shows a message box instead
                    // of rerolling.
                    view.OnClickEvent = OnInactiveBoxClick;
                    view.ColorButton = ButtonColor.Red;
                    // The key is assigned; Name translates it.
                    view.Name = "NeedKeyButtonLabel";
                }
            }

        }

        private void OnInactiveBoxClick()
        {
            var localization = ContainerHolder.Container.Resolve<ILocalization>();
            // The OK action is an empty delegate.
            MessageBoxScreen.Show(new MessageBoxDef(){Caption = localization.Get("NeedKeyRoulleteCaption"), Description = localization.Get("NeedKeyRoulleteDescription"),ButtonALabel = localization.Get("OK"), ButtonAAction = () => { }});
        }
        
        public override void SetAdsButtonActive(bool active = false)
        {
            if (_adsButton != null) _adsButton.gameObject.SetActive(active);
        }

        public void TogglePlayerPanel(bool enable)
        {
            if (!enable)
            {
                // Resolves Gui on first use when injection has not filled the field.
                if(_gui==null) _gui = ContainerHolder.Container.Resolve<Gui>();
                _gui.Hide<UiMainScreenController>();
            }
            else
            {
                if(_gui==null) _gui = ContainerHolder.Container.Resolve<Gui>();
                _gui.Show<UiMainScreenController>();
            }
        }

        /// <summary>
        /// Preroll hides the reel, cursor and reward and brings back the main screen panel. Rolling
        /// and Stopping show the reel and cursor and hide that panel; the instant result button is
        /// disabled while rolling and enabled while stopping. Any other state changes nothing here
        /// but still raises OnSetState.
        /// </summary>
        public override void SetState(ChestShopState state)
        {
            switch (state)
            {
                case ChestShopState.Preroll:
                    _finalReward.gameObject.SetActive(false);
                    _itemsScroll.gameObject.SetActive(false);
                    _centralCursor.SetActive(false);
                    TogglePlayerPanel(true);
                    break;
                case ChestShopState.Rolling:
                    _itemsScroll.gameObject.SetActive(true);
                    _centralCursor.SetActive(true);
                    _instantResultButton.interactable = false;
                    TogglePlayerPanel(false);
                    break;
                case ChestShopState.Stopping:
                    _finalReward.gameObject.SetActive(false);
                    _itemsScroll.gameObject.SetActive(true);
                    _centralCursor.SetActive(true);
                    _instantResultButton.interactable = true;
                    TogglePlayerPanel(false);
                    break;
            }

            if (OnSetState != null) OnSetState(state);
        }
    }
}
