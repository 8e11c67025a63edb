/*
 * Runs the main boat menu: a toggle slides the info panel, right panel, menu bar, consumable bar
 * and shop/prev/next buttons off screen and back, and buttons open other menu screens. Awake
 * injects dependencies, asks shared logic to refresh offers, subscribes to offer and locale
 * changes, and records each panel's starting anchored position. Those recorded positions are the
 * base for both the instant SetPosition used on enable and the 0.2-second tweens used when the
 * toggle changes, so both paths land on the same spots. The special-offer panel refreshes whenever
 * an offer is bought, added or unlocked, or the locale changes.
 */
using System;
using DG.Tweening;
using DraviBex.Quests;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using S;
using DraviBex.UI;

namespace Submarines
{
    //Класс отображения общего меню
    public partial class UiBoatMenuController : UiMenuBaseController
    {
        /// <summary>
        /// The new modifier hides an inherited member of the same name, so this class reads this
        /// injected instance.
        /// </summary>
        [Dependency]
        private new DraviBex.Localization.LocalizationData _localization;
        [Dependency]
        private SubmarineSpecialOffersModule _offersModule;
        [SerializeField]
        private Toggle _hide;
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private Sprite _onSprite;
        [SerializeField]
        private Sprite _offSprite;
        [SerializeField]
        private RectTransform _boatinfo;
        [SerializeField]
        private RectTransform _rightPanel;
        [SerializeField]
        private RectTransform _menuPanel;
        [SerializeField]
        private RectTransform _consumablePanel;
        [SerializeField]
        private RectTransform _buttonPrev;
        [SerializeField]
        private RectTransform _buttonShop;
        [SerializeField]
        private RectTransform _buttonNext;
        [SerializeField]
        private Button _allBoatsBtn;
        [SerializeField]
        private Button _workshopButton;
        [SerializeField]
        private Button _missionsButton;
        [SerializeField]
        private Button _treeButton;
        [SerializeField]
        private Button _LeaguesButton;
        [SerializeField]
        private UiSpecialOfferBasePanel _specialOfferPanel;
        /// <summary>
        /// Starting anchored positions captured once in Awake. Hide and show offsets are always
        /// applied to these, not to the current position, so repeated toggling does not drift.
        /// </summary>
        private Vector3 boatPanelLocal;
        private Vector3 rightPanelLocal;
        private Vector3 menuPanelLocal;
        private Vector3 consumablePanelLocal;
        private Vector3 buttonPrevLocal;
        private Vector3 buttonShopLocal;
        private Vector3 buttonNextLocal;

        protected void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            _localization.OnChangeLocale += UpdateSpecialOffers;

            SharedLogicCommand.SubmarineSpecialOffersModule.UpdateOffers();

            _offersModule.OnBuyOffer.Subscribe(OnOfferChanged);
            _offersModule.OnUnlockOffer.Subscribe(UpdateSpecialOffers);
            _offersModule.OnAddedOffer.Subscribe(OnOfferChanged);
            UpdateSpecialOffers();

            // Must run before any toggle change; Unity runs Awake before OnEnable, which moves the
            // panels relative to these saved values.
            SavePosition();
            _hide.onValueChanged.AddListener(OnToggle);
        }

        private void OnEnable()
        {
            // Each enable resets to the shown layout. Assigning false raises onValueChanged only
            // if the toggle was on, which starts the OnUnselect tweens; SetPosition then snaps
            // everything to the saved positions at once.
            _hide.isOn = false;
            SetPosition(_hide.isOn);
            Select(_hide.isOn);
        }

        protected void Start()
        {
            _allBoatsBtn.onClick.AddListener(OnOpenSelectBoatMenu);
            _workshopButton.onClick.AddListener(OnOpenWorkshopMenu);
            _missionsButton.onClick.AddListener(OnOpenMissions);
            _treeButton.onClick.AddListener(OnOpenBoatTree);
            _LeaguesButton.onClick.AddListener(OnOpenLeagues);
        }

        //Переназначаем спрайт кнопки при выделении
        public void Select(bool selected)
        {
            // When not hidden the icon shows _onSprite; when hidden it shows _offSprite.
            if (selected == false)
            {
                _icon.sprite = _onSprite;
            }
            else
            {
                _icon.sprite = _offSprite;
            }
        }

        private void SavePosition()
        {
            boatPanelLocal = _boatinfo.anchoredPosition3D;
            rightPanelLocal = _rightPanel.anchoredPosition3D;
            menuPanelLocal = _menuPanel.anchoredPosition3D;
            consumablePanelLocal = _consumablePanel.anchoredPosition3D;
            buttonPrevLocal = _buttonPrev.anchoredPosition3D;
            buttonShopLocal = _buttonShop.anchoredPosition3D;
            buttonNextLocal = _buttonNext.anchoredPosition3D;
        }

        private void SetPosition(bool isHide)
        {
            if (isHide)
            {
                // Hidden offsets: info panel 410 left, right panel 450 right, menu bar 350 down,
                // consumable bar 400 up, shop and next buttons 250 right, prev button 250 left.
                // For example, a saved info x of 100 gives -310. OnSelected tweens to the same
                // targets.
                _boatinfo.anchoredPosition3D = new Vector3(boatPanelLocal.x - 410f, boatPanelLocal.y, boatPanelLocal.z);
                _rightPanel.anchoredPosition3D =
                    new Vector3(rightPanelLocal.x + 450f, rightPanelLocal.y, rightPanelLocal.z);
                _menuPanel.anchoredPosition3D = new Vector3(menuPanelLocal.x, menuPanelLocal.y - 350f, menuPanelLocal.z);
                _consumablePanel.anchoredPosition3D = new Vector3(consumablePanelLocal.x,
                    consumablePanelLocal.y + 400f, consumablePanelLocal.z);
                _buttonShop.anchoredPosition3D = new Vector3(buttonShopLocal.x + 250f, buttonShopLocal.y, buttonShopLocal.z);
                _buttonNext.anchoredPosition3D = new Vector3(buttonNextLocal.x + 250f, buttonNextLocal.y, buttonNextLocal.z);
                _buttonPrev.anchoredPosition3D = new Vector3(buttonPrevLocal.x - 250f, buttonPrevLocal.y, buttonPrevLocal.z);
            }
            else
            {
                _boatinfo.anchoredPosition3D = boatPanelLocal;
                _rightPanel.anchoredPosition3D = rightPanelLocal;
                _menuPanel.anchoredPosition3D = menuPanelLocal;
                _consumablePanel.anchoredPosition3D = consumablePanelLocal;
                _buttonShop.anchoredPosition3D = buttonShopLocal;
                _buttonNext.anchoredPosition3D = buttonNextLocal;
                _buttonPrev.anchoredPosition3D = buttonPrevLocal;
            }
        }

        private void OnToggle(bool val)
        {
            // Toggle on hides the panels and toggle off brings them back, both animated.
            if (val) OnSelected();
            else OnUnselect();
        }


        private void OnSelected()
        {
            // Each tween moves one axis over 0.2 seconds and leaves the other axis alone, matching
            // SetPosition, which changes only one coordinate per panel.
            _boatinfo.DOAnchorPosX(boatPanelLocal.x - 410f, 0.2f);
            _rightPanel.DOAnchorPosX(rightPanelLocal.x + 450f, 0.2f);
            _menuPanel.DOAnchorPosY(menuPanelLocal.y - 350f, 0.2f);
            _consumablePanel.DOAnchorPosY(consumablePanelLocal.y + 400f, 0.2f);
            _buttonShop.DOAnchorPosX(buttonShopLocal.x + 250f, 0.2f);
            _buttonNext.DOAnchorPosX(buttonNextLocal.x + 250f, 0.2f);
            _buttonPrev.DOAnchorPosX(buttonPrevLocal.x - 250f, 0.2f);
        }

        private void OnUnselect()
        {
            _boatinfo.DOAnchorPosX(boatPanelLocal.x, 0.2f);
            _rightPanel.DOAnchorPosX(rightPanelLocal.x, 0.2f);
            _menuPanel.DOAnchorPosY(menuPanelLocal.y, 0.2f);
            _consumablePanel.DOAnchorPosY(consumablePanelLocal.y, 0.2f);
            _buttonShop.DOAnchorPosX(buttonShopLocal.x, 0.2f);
            _buttonNext.DOAnchorPosX(buttonNextLocal.x, 0.2f);
            _buttonPrev.DOAnchorPosX(buttonPrevLocal.x, 0.2f);
        }

        /// <summary>
        /// Adapter so events carrying an OfferDef can reuse the parameterless refresh; the offer
        /// itself is ignored.
        /// </summary>
        private void OnOfferChanged(OfferDef offer)
        {
            UpdateSpecialOffers();
        }

        private void UpdateSpecialOffers()
        {
            // The panel is optional; without it, offers are not shown at all.
            if (_specialOfferPanel == null) return;

            if (_offersModule != null && (_offersModule.HasAnyOffer()))
            {
                _specialOfferPanel.gameObject.SetActive(true);
                // Even when HasAnyOffer is true, an available offer with an empty id still hides
                // the panel instead of showing it.
                var offer = _offersModule.GetAvailableOffer();
                if (!string.IsNullOrEmpty(offer.OfferId))
                {
                    _specialOfferPanel.SetView(offer);
                }
                else
                {
                    _specialOfferPanel.gameObject.SetActive(false);
                }
            }
            else
            {    
                _specialOfferPanel.gameObject.SetActive(false);
                return;
            }
        }

        public void OnOpenBoatTree()
        {
            var gui = _gui.Show<UiSubmarineTreeMenuController>();
            gui.SetSlotIndex(-1);
        }

        private void OnOpenMissions()
        {
            _gui.Show<QuestsTabsScreen>();
        }

        public void OnOpenSelectBoatMenu()
        {
            _gui.Show<UiSelectBoatMenuController>();
        }

        public void OnOpenWorkshopMenu()
        {
            _gui.Show<UiWorkshopMenuController>();
        }
        public void OnOpenLeagues()
        {
            _gui.Show<UiLeaderboardScreenController>();
        }
        
        public void OnShowPirateBoxes()
        {
            _gui.Show<UiRouletteScreen>();
        }

        public void OnShowPremuimShop()
        {
            _gui.Show<UiPremiumShopMenu>();
        }

        private void OnDestroy()
        {
            // Releases button listeners and unsubscribes the handlers Awake added to the locale
            // and offer events, so a destroyed controller is not called back.
            _allBoatsBtn.onClick.RemoveAllListeners();
            _workshopButton.onClick.RemoveAllListeners();
            _missionsButton.onClick.RemoveAllListeners();
            _treeButton.onClick.RemoveAllListeners();
            _localization.OnChangeLocale -= UpdateSpecialOffers;
            _offersModule.OnBuyOffer.Unsubscribe(OnOfferChanged);
            _offersModule.OnUnlockOffer.Unsubscribe(UpdateSpecialOffers);
            _offersModule.OnAddedOffer.Unsubscribe(OnOfferChanged);
            _hide.onValueChanged.RemoveAllListeners();
        }
    }
}
