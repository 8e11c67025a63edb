/*
 * Drives the main menu frame around the boat screens. Start injects dependencies, queues the
 * notifications that are due (daily rewards, one level-up screen per unclaimed level, the weekly
 * event), wires the buttons, and subscribes to storage-cap events and to Gui screen changes.
 * OnChangeScreen then keeps the back button, the settings glow and the shop highlight in step with
 * the screen being opened, and falls back to the boat menu when no screen is left. Escape goes
 * through OnBack, which closes the top screen or asks to quit. Chat messages light a marker only
 * after the delayed InitChat subscription, and OnDestroy undoes the subscriptions.
 */
using System;
using System.Collections;
using DG.Tweening;
using I2.Loc;
using DraviBex;
using DraviBex.ChatClient;
using DraviBex.ChatCommon;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.ServerClientUtils;
using DraviBex.UI;
using DraviBex.Utils;
using S;
using Submarines;
using Submarines.Notifications;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public class UiMainScreenController : UiMenuBaseController
    {
        [Dependency]
        private TutorialModule _tutorialModule;
        [Dependency]
        private NotificationGui _notificationGui;
        [Dependency]
        private ExperienceModule _experienceModule;
        [Dependency]
        private StorageModule _storageModule;
        [Dependency]
        private ConsumableModule _consumableModule;
        [Dependency]
        private SubmarinesChatClient _chat;
        [SerializeField]
        private Button _battleButton;
        [SerializeField]
        private Button _settingsButton;
        [SerializeField]
        private Button _chatButton;
        [SerializeField]
        private Button _backButton;
        [SerializeField]
        private Button _shopButton;
        [SerializeField]
        private Image _silverGlow;
        [SerializeField]
        private Image _goldGlow;
        [SerializeField]
        private Image _settingsGlow;
        [SerializeField]
        private Image _chatGlow;
        [SerializeField]
        private Image _shopIcon;
        [SerializeField]
        private Image _battleButtonImage;
        [SerializeField]
        private Image _inactiveImage;
        [SerializeField]
        private Image _chatMarker;
        [SerializeField]
        private RectTransform _silverIcon;
        [SerializeField]
        private RectTransform _goldIcon;
        [SerializeField]
        private RectTransform _settingsIcon;
        [SerializeField]
        private RectTransform _chatIcon;
        [SerializeField]
        private RectTransform _premiumButton;
        [SerializeField]
        private TMPro.TextMeshProUGUI _battleButtonTitle;
        [SerializeField]
        private GameObject _backObject;

        [Inject] private SharedTime _sharedTime;
        [Inject] private QuestEventsModule _questEvent;

        /// <summary>
        /// Tint of the shop icon: yellow while the premium shop is the target screen, white
        /// otherwise.
        /// </summary>
        private Color _notPresColor = Color.white, _presColor = Color.yellow;

        /// <summary>
        /// Gates the Escape key in Update. It is changed only by SetActive.
        /// </summary>
        private bool isActivePanel = true;

        public Button ChatButton { get { return _chatButton; } }

        private void Start()
        {
            // Fills the [Dependency] fields. It must run before any module below is read.
            ContainerHolder.Container.BuildUp(this);

            // The back button starts hidden. OnChangeScreen shows it when the boat menu is left
            // and hides it again when the boat menu returns.
            BackButtonState(false);

            // Daily rewards open only when Refresh returns more than zero and the
            // first-after-battle tutorial flag is not set.
            if (SharedLogicCommand.DailyRewardModule.Refresh() > 0 && !_tutorialModule.IsFirstAfterBattleTutorial)
            {
                _notificationGui.Show<UiDailyRewards>();
            }

            // Each unclaimed level gets its own notification. For example, pending levels 4 and 5
            // open two level-up screens, each with that level's box id.
            var levelsToClaim = _experienceModule.GetLevelsToClaim;
            foreach (var lvlToClaim in levelsToClaim)
            {
                var notify = _notificationGui.Show<UiLevelUpScreen>();
                notify.SetData(lvlToClaim, _experienceModule.GetLevelUpBoxId(lvlToClaim));
            }
           
            _battleButton.onClick.AddListener(OnNewMapButtonClick);

            _settingsButton.onClick.AddListener(OnOpenSettings);
            _chatButton.onClick.AddListener(ToggleChatPanel);
            _backButton.onClick.AddListener(OnBack);
            _shopButton.onClick.AddListener(OnShop);

            _storageModule.OnItemCapReached.Subscribe(OnCapReached);
            _consumableModule.OnModuleStorageCapReached.Subscribe(OnCapReached);

            // From here every Gui screen change goes to OnChangeScreen until OnDestroy removes the
            // handler.
            _gui.OnChangeScreen += OnChangeScreen;

            SetActive(true);

            // The event check runs 0.3 s later.
            StartCoroutine(CheckEvent());

            // Chat messages start to reach ChatOnOnReceiveMessage only 5 s after Start. Messages
            // before that set no marker.
            Invoke(nameof(InitChat), 5f);

            // The flag is read in Start and in CheckEvent at 0.3 s, both before this 10 s call
            // clears it. So in this session the daily rewards and event screens stay held back,
            // and only a later Start can show them.
            if (_tutorialModule.IsFirstAfterBattleTutorial)
            {
                Invoke(nameof(SetFirstTimeBool), 10f);
            }
        }

        /// <summary>
        /// With no glow image the icon is not scaled either. A pressed tab grows to 1.2 over 0.2 s
        /// and shows its glow, and a released tab returns to 1.
        /// </summary>
        private void SetShopTabButton(Image glow, RectTransform icon, bool isPress)
        {
            if (glow == null)
                return;

            var scale = isPress ? new Vector3(1.2f, 1.2f, 1.2f) : new Vector3(1, 1, 1);
            icon.DOScale(scale, .2f);
            glow.gameObject.SetActiveFast(isPress);
        }

        /// <summary>
        /// Releases both currency tabs and brings the premium button back to scale 1.
        /// </summary>
        public void OffShopTabView() {
            SetShopTabButton(_silverGlow, _silverIcon, false);
            SetShopTabButton(_goldGlow, _goldIcon, false);
            _premiumButton.DOScale(new Vector3(1, 1, 1), .2f);
        }

        /// <summary>
        /// Every tab is released first, so at most one of "SoftMoney", "HardMoney" or "PremiumSub"
        /// stays highlighted. Any other string leaves all three off.
        /// </summary>
        public void SetTabView(string tab) {
            
            OffShopTabView();

            switch (tab) {
                case "SoftMoney": 
                    SetShopTabButton(_silverGlow, _silverIcon, true);
                    break;
                case "HardMoney":
                    SetShopTabButton(_goldGlow, _goldIcon, true);
                    break;
                case "PremiumSub":
                    // Only x and y grow to 1.2. z stays at 1.
                    _premiumButton.DOScale(new Vector3(1.2f, 1.2f, 1), .2f);
                    break;
                default: 
                    OffShopTabView(); 
                    break;
            }
        }

        private void SetShopButtonPress(bool isPress)
        {
            var color = isPress ? _presColor : _notPresColor;
            _shopIcon.color = color;
        }

        /// <summary>
        /// Any button other than the settings button uses the chat glow and chat icon.
        /// </summary>
        private void SetActiveButton(Button button, bool isPress)
        {
            if (button == null)
                return;
            var glow = button == _settingsButton ? _settingsGlow : _chatGlow;
            RectTransform icon = button == _settingsButton ? _settingsIcon : _chatIcon;
            var scale = isPress ? new Vector3(1.2f, 1.2f, 1.2f) : new Vector3(1, 1, 1);
            icon.DOScale(scale, .2f);
            glow.gameObject.SetActiveFast(isPress);
        }

        public void SetChatButtonView(bool isPress)
        {
            SetActiveButton(_chatButton,isPress);
        }

        /// <summary>
        /// The item id goes into the {0} slot of the localized message. The single OK button runs
        /// no action.
        /// </summary>
        private void OnCapReached(string itemId)
        {
            var text = ScriptLocalization.Get("storage_cap_reached_message");

            MessageBoxScreen.Show(new MessageBoxDef
            {
                Caption = ScriptLocalization.Get("storage_cap_reached_title"),
                Description = string.Format(text, itemId),
                ButtonALabel = ScriptLocalization.Get("OK"),
                ButtonAAction = () => { },
            });
        }

        /// <summary>
        /// After 0.3 s the event screen opens when the saved week index differs from the current
        /// week's index. The tutorial flag holds it back.
        /// </summary>
        private IEnumerator CheckEvent()
        {
            yield return new WaitForSeconds(.3f);

            if (_questEvent.SavedWeekIndex != _questEvent.GetWeekIndex(_sharedTime.Now) && _notificationGui != null && !_tutorialModule.IsFirstAfterBattleTutorial)
                _notificationGui.Show<UiEventScreen>().SetData();
        }

        private void SetFirstTimeBool()
        {
            SharedLogicCommand.TutorialModule.SetIsFirstAfterBattleTutorial(false);
        }

        private void InitChat()
        {
            _chat.ChatClient.OnReceiveMessage += ChatOnOnReceiveMessage;
        }

        private void Update()
        {
            // Escape is ignored while a load is running, while a victory or defeat overlay is on
            // top, while any dialog is visible, or while the panel is marked inactive.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (_gui.IsLoading)
                {
                    return;
                }

                if (_gui.TopOverlay != null)
                {
                    // The check compares exact types, so a subclass of either screen does not
                    // block Escape.
                    if (_gui.TopOverlay.GetType() == typeof (VictoryScreen) ||
                        _gui.TopOverlay.GetType() == typeof (DefeatScreen))
                    {
                        return;
                    }
                }

                if (_gui.AnyVisibleDialog)
                {
                    return;
                }

                if (isActivePanel)
                {
                    OnBack();
                }
            }
        }

        /// <summary>
        /// The marker is hidden only when the chat window exists and is shown. A missing or hidden
        /// window turns the marker on.
        /// </summary>
        private void ChatOnOnReceiveMessage(string arg1, string arg2)
        {
            var chatWindow = _gui.Get<UiSubmarineChatWindow>();
            if (chatWindow != null)
            {
                if (chatWindow.IsShow)
                {
                    _chatMarker.gameObject.SetActive(false);
                    return;
                }
            }

            _chatMarker.gameObject.SetActive(true);
        }

        private void OnChangeScreen(Component from, Component to)
        {
            // With no target screen, or nothing left on the stack, the boat menu is reopened as
            // the base screen and the panel becomes active again.
            if (to == null || _gui.TopScreen == null)
            {
                _gui.Show<UiBoatMenuController>(GuiScreenType.Screen, false);
                SetActive(true);
            }

            // Unity's bool conversion of the cast is true only for a live UiBoatMenuController, so
            // other screens skip this branch.
            if (from as UiBoatMenuController)
            {
                BackButtonState(true);
            }

            if (to as UiBoatMenuController)
            {
                BackButtonState(false);
                SetActive(true);
            }

            // The settings glow follows the target screen and is cleared for any other screen.
            if (to as UISettings)
            {
                SetActiveButton(_settingsButton, true);
            }
            else
            {
                SetActiveButton(_settingsButton, false);
            }

            // Moving to any screen other than the premium shop also releases every shop tab.
            if (to as UiPremiumShop)
            {
                SetShopButtonPress(true);
            }
            else
            {
                SetShopButtonPress(false);
                OffShopTabView();
            }
        }

        /// <summary>
        /// The button, its image and its title are each checked for null on their own, so a missing
        /// part does not stop the others from updating.
        /// </summary>
        public void SetBattleButton(bool active)
        {
            if (_battleButton != null)
            {
                _battleButton.interactable = active;
            }

            if (_battleButtonImage != null)
            {
                _battleButtonImage.enabled = active;
            }

            if (_battleButtonTitle != null)
            {
                _battleButtonTitle.gameObject.SetActive(active);
            }
        }

        public void BackButtonState(bool state)
        {
            _backObject.SetActive(state);
        }

        public void OnOpenSettings()
        {
            _gui.Show<UISettings>(GuiScreenType.Screen,false);
        }

        /// <summary>
        /// This only opens the window. A click while the window is already shown does nothing, and
        /// the marker is cleared on opening.
        /// </summary>
        private void ToggleChatPanel()
        {
            var chatWindow = _gui.Get<UiSubmarineChatWindow>();
            if(chatWindow != null)
            {
                if (!chatWindow.IsShow)
                {
                    _chatMarker.gameObject.SetActive(false);
                    chatWindow.Show();
                }
            }
        }

        public void OnNewMapButtonClick()
        {
            _gui.Show<MapScreen>("MapScreen");
        }

        /// <summary>
        /// Starts waiting for co-op players on the given level through the shared lobby, then shows
        /// the matchmaking screen from the container's Gui.
        /// </summary>
        private void PlayPestelCTP(string levelName)
        {
            Debug.Log("Open new matchmaking window");
            MultiplayerLobbyRef.Lobby.StartWaitingForPlayers(RoundType.Coop, levelName);

            ContainerHolder.Container.Resolve<DraviBex.UI.Gui>().Show<Matchmaking2>();
        }

        /// <summary>
        /// The inactive overlay image is the inverse of isActive. The flag it stores decides
        /// whether Escape calls OnBack.
        /// </summary>
        public void SetActive(bool isActive)
        {
            if (_inactiveImage != null)
            {
                _inactiveImage.gameObject.SetActive(!isActive);
            }

            isActivePanel = isActive;
        }

        private void OnBack()
        {
                // The top screen is matched by GameObject name, not type. Any other screen is
                // closed and Gui steps back; only the boat menu, or an empty stack, leads to the
                // quit prompt.
                if (_gui.TopScreen != null)
                {
                    if (_gui.TopScreen.name != "UiBoatMenuController")
                    {
                        _gui.Close(_gui.TopScreen.gameObject);
                        _gui.GoBack();
                        return;
                    }
                }


                // Only OK quits the application. The second button and a tap outside run empty
                // actions.
                MessageBoxScreen.Show(new MessageBoxDef
                {
                    Caption = _localization.Get("ARE YOU SURE?"),
                    Description = _localization.Get("exit_confirmation"),
                    ButtonALabel = _localization.Get("OK"),
                    ButtonAAction = () => { Application.Quit(); },
                    ButtonBLabel = _localization.Get("None"),
                    ButtonBAction = () => { },
                    TapAnywhereAction = () => { },
                });
        }

        private void OnShop()
        {
            SetActiveButton(_settingsButton,false);
            // The settings glow is cleared first. The shop opens as a screen, and the "PremiumSub"
            // tab is selected only at the end of the frame.
            UiPremiumShopMenu premShop = _gui.Show<UiPremiumShopMenu>(GuiScreenType.Screen,false);
            CoroutineUtil.WaitForEndFrame(premShop, () =>
            {
                premShop.SelectTab("PremiumSub", false);
            });
        }

        private void OnDestroy()
        {
            // Only _gui is checked for null here. The chat client, the buttons and both modules
            // are used without a check.
            if (_gui != null)
            {
                _gui.OnChangeScreen -= OnChangeScreen;
            }

            _chat.ChatClient.OnReceiveMessage -= ChatOnOnReceiveMessage;

            _battleButton.onClick.RemoveAllListeners();
            _settingsButton.onClick.RemoveAllListeners();
            _backButton.onClick.RemoveAllListeners();
            _shopButton.onClick.RemoveAllListeners();
            _chatButton.onClick.RemoveAllListeners();

            _storageModule.OnItemCapReached.Unsubscribe(OnCapReached);
            _consumableModule.OnModuleStorageCapReached.Unsubscribe(OnCapReached);
        }
    }
}
