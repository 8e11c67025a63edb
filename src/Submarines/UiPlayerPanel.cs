/*
 * Keeps the player panel's money, experience, premium state and identity display in step with the
 * game modules. Start injects dependencies, subscribes to money, experience, level-up and
 * premium-purchase events, wires the five buttons and fills in money. It then sets initialized, so
 * SetPanelInfo, which also runs on every OnEnable, only refreshes after injection. The buttons
 * open the premium shop on a chosen tab, the profile screen, or a premium details dialog.
 * OnDestroy removes the four subscriptions and all button listeners.
 */
using System;
using DG.Tweening;
using DraviBex.SharedLogicBase;
using DraviBex.UI;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient.Clients;
using S;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DraviBex.Utils;
using DraviBex.Gui.Screens;
using DraviBex.Serialization;

namespace Submarines
{
    public partial class UiPlayerPanel : MonoBehaviour
    {
        [Dependency]
        private MoneyModule _moneyModule;
        [Dependency]
        private ExperienceModule _experienceModule;
        [Dependency]
        private PremiumModule _premiumModule;
        [Dependency]
        private PlayerIdentity _playerIdentityModule;
        [Dependency]
        private DraviBex.ClientConfig.Config _config;
        [Dependency]
        private SubmarinesPlayerProfileClient _playerProfileClient;
        [Dependency]
        private DraviBex.ServerClientUtils.SharedTime _sharedTime;
        [Dependency]
        private Gui _gui;
        [Dependency]
        private NotificationGui _notificationGui;
        [SerializeField]
        private Button _buyMoneyReal;
        [SerializeField]
        private Button _buyMoneyInGame;
        [SerializeField]
        private Button _profileButton;
        [SerializeField]
        private Button _getPremium;
        [SerializeField]
        private Button _premiumDetails;
        [SerializeField]
        private UiPlayerInfoItem _playerInfo;
        [SerializeField]
        private TMPro.TextMeshProUGUI _ingameMoneyText;
        [SerializeField]
        private TMPro.TextMeshProUGUI _realMoneyText;
        [SerializeField]
        private TMPro.TextMeshProUGUI _expText;
        [SerializeField]
        private Image _expProgressBar;
        [SerializeField]
        private Image _battleButtonImag;
        [SerializeField]
        private Image _getPremiumSprite;
        [SerializeField]
        private Sprite _battleSprite;
        [SerializeField]
        private Sprite _battleSpritePremium;
        [SerializeField]
        private Color _colorPremium;
        [SerializeField]
        private Color _defaultColor;
        /// <summary>
        /// Guard for SetPanelInfo. Unity calls OnEnable before Start on first activation, while the
        /// injected fields are still null.
        /// </summary>
        private bool initialized;

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            _moneyModule.OnChangeAmount.Subscribe(OnMoneyChanged);
            _experienceModule.OnExperienceChanged.Subscribe(SetExp);
            _experienceModule.OnLevelUp.Subscribe(OnLevelUp);
            _premiumModule.OnBuyPremium.Subscribe(SetPremium);
            _buyMoneyReal.onClick.AddListener(OnOpenMoneyStoreReal);
            _buyMoneyInGame.onClick.AddListener(OnOpenMoneyStoreInGame);
            _profileButton.onClick.AddListener(OnProfile);
            _getPremium.onClick.AddListener(OnOpenPremiumStore);
            _premiumDetails.onClick.AddListener(ShowPremiumDetails);
            // Money is set here directly because SetPanelInfo does not refresh it; afterwards only
            // OnMoneyChanged updates it.
            SetMoney();
            initialized = true;
            SetPanelInfo();
        }

        void OnEnable()
        {
            SetPanelInfo();
        }

        void OnDestroy()
        {
            _moneyModule.OnChangeAmount.Unsubscribe(OnMoneyChanged);
            _experienceModule.OnExperienceChanged.Unsubscribe(SetExp);
            _experienceModule.OnLevelUp.Unsubscribe(OnLevelUp);
            _premiumModule.OnBuyPremium.Unsubscribe(SetPremium);
            _buyMoneyReal.onClick.RemoveAllListeners();
            _buyMoneyInGame.onClick.RemoveAllListeners();
            _getPremium.onClick.RemoveAllListeners();
            _premiumDetails.onClick.RemoveAllListeners();
            _profileButton.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Shows default player info first, then fills it in. With local state enabled it uses the
        /// local name and level; otherwise it requests the profile by player id, and SetPlayerInfo
        /// receives the result.
        /// </summary>
        void SetPanelInfo()
        {
            if (!initialized)
                return;
            SetExp();
            SetPremium();
            SetDefaultPlayerInfo();
            if (_config.UseLocalState)
                _playerInfo.SetData(_playerIdentityModule.PlayerName, _experienceModule.Level, true, true);
            else
                _playerProfileClient.Get(ContainerHolder.Container.Resolve<ISharedLogic>().PlayerId, SetPlayerInfo);
        }

        /// <summary>
        /// The profile request may answer after the panel is gone, and Unity's null comparison also
        /// treats a destroyed component as null. On failure it falls back to the local name and
        /// level.
        /// </summary>
        void SetPlayerInfo(bool success, SubmarinesPlayerProfile profile)
        {
            if (_playerInfo == null)
                return;
            if (!success)
                _playerInfo.SetData(_playerIdentityModule.PlayerName, _experienceModule.Level, true, true);
            else
                _playerInfo.SetData(profile, true, true);
        }

        void SetDefaultPlayerInfo()
        {
            _playerInfo.SetData(true);
        }

        void SetMoney()
        {
            _ingameMoneyText.text = _moneyModule.GetAmount(MoneyType.SoftMoney).ToString();
            _realMoneyText.text = _moneyModule.GetAmount(MoneyType.HardMoney).ToString();
        }

        void SetExp()
        {
            // With Exp 150 and NextLevelExp 400 the text reads 150/400. LevelUpProgress goes
            // straight into Image.fillAmount, which Unity limits to 0 through 1.
            _expText.text = $"{_experienceModule.Exp}/{_experienceModule.NextLevelExp}";
            _expProgressBar.fillAmount = _experienceModule.LevelUpProgress;
        }
        
        void SetPremium()
        {
            // Premium is evaluated against the shared clock, so each refresh reflects expiry.
            // Without premium the get-premium button and its sprite show; with it, only the
            // details button shows. Each object is null-checked because any of them may be
            // unassigned.
            var hasPremium = _premiumModule.IsPremiumActive(_sharedTime.Now);
            SetPremiunButton(hasPremium);
            SetPremiumColor(hasPremium);
            if (_getPremium != null)
                _getPremium.gameObject.SetActiveFast(!hasPremium);   
            if (_getPremiumSprite != null)
                _getPremiumSprite.gameObject.SetActiveFast(!hasPremium);
            if (_premiumDetails != null)
                _premiumDetails.gameObject.SetActiveFast(hasPremium);   
        }

        void SetPremiunButton(bool hasPremium)
        {
            var sprite = hasPremium ? _battleSpritePremium : _battleSprite;
            if (_battleButtonImag != null)
                _battleButtonImag.sprite = sprite;
        }

        void SetPremiumColor(bool hasPremium)
        {
            // Applies one colour to the player info, the experience bar and the experience text,
            // so all three switch together.
            var color = hasPremium ? _colorPremium : _defaultColor;
            _playerInfo.SetColorAndFont(false, color);
            _expProgressBar.color = color;
            _expText.color = color;
        }

        void OnProfile()
        {
            _gui.Show<UIPlayerProfileScreen>(GuiScreenType.Screen, false);
        }

        void OnOpenMoneyStoreReal()
        {
            UiPremiumShopMenu premShop = _gui.Show<UiPremiumShopMenu>(GuiScreenType.Screen, false);
            // The tab is chosen at end of frame, after the shop screen has been shown. The other
            // two store buttons follow the same pattern with different tabs.
            premShop.WaitForEndFrame(() => { premShop.SelectTab("HardMoney", false); });
        }

        void OnOpenMoneyStoreInGame()
        {
            UiPremiumShopMenu premShop = _gui.Show<UiPremiumShopMenu>(GuiScreenType.Screen, false);
            premShop.WaitForEndFrame(() => { premShop.SelectTab("SoftMoney", false); });
        }

        void OnOpenPremiumStore()
        {
            UiPremiumShopMenu premShop = _gui.Show<UiPremiumShopMenu>(GuiScreenType.Screen, false);
            premShop.WaitForEndFrame(() => { premShop.SelectTab("PremiumSub", false); });
        }

        /// <summary>
        /// TimeSpan.Days keeps only whole days, so 2 days and 20 hours remaining shows as 2.
        /// </summary>
        void ShowPremiumDetails()
        {
            var days = _premiumModule.TimeToFinish(_sharedTime.Now).Days;
            var dialog = _gui.Show<UiPremiumDescriptionScreen>(GuiScreenType.Dialog, false);
            dialog.SetData(_premiumModule.ExpKoef, _premiumModule.MoneyKoef, _premiumModule.LeagueKoef, days);
        }
        
        void OnPremiumChanged()
        {
            SetPremium();
        }

        /// <summary>
        /// Refreshes the whole panel, since the new level changes both the info and the experience
        /// figures. It then queues the level-up notification with the reward box id for that level.
        /// </summary>
        void OnLevelUp(DateTime date, int level)
        {
            SetPanelInfo();
            _notificationGui.Show<UiLevelUpScreen>().SetData(level, _experienceModule.GetLevelUpBoxId(level));
        }

        /// <summary>
        /// Arguments are ignored; both currency texts are rewritten on any change.
        /// </summary>
        void OnMoneyChanged(MoneyType type, int amount)
        {
            SetMoney();
        }
    }
}
