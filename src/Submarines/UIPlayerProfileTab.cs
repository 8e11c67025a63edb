/*
 * Fills a profile panel for the player with a given id. RequestPlayerProfile stores the id and
 * calls the profile client, whose callback DrawPlayerProfile writes every section. The panel stays
 * transparent from OnEnable until that callback runs. Init is guarded, so it runs once whether
 * Awake or a request comes first. Whether the profile is the local player's decides which edit
 * controls appear and where experience comes from.
 */
using System;
using Analytics;
using Assets.Scripts.SharedLogic;
using I2.Loc;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using UI.Popups;
using UI.Screens.main;
using DraviBex.UI;
using DraviBex.Utils;
using ServerClientCommon;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using Achievement = ServerShared.PlayerProfile.Achievement;

namespace Submarines
{
	public partial class UIPlayerProfileTab : MonoBehaviour
	{
		[Dependency]
		private ExperienceModule _experienceModule;
		[Dependency]
		private Gui _gui;
		[Dependency]
		private DraviBex.ServerClientUtils.RequestQueue _requestQueue;
		[Dependency]
		private DraviBex.Localization.ILocalization _localization;
		[Dependency]
		private Definitions _definitions;
		[Dependency]
		private SubmarinesModule _submarinesModule;
		[Dependency]
		private SubmarinesPlayerProfileClient _playerProfileClient;
		[Dependency]
		private SpritesDatabase _spritesDatabase;
		[SerializeField]
		private Button _buttonEditPlayerName;
		[SerializeField]
		private Button _buttonEditAvatar;
		[SerializeField]
		private TMPro.TextMeshProUGUI _playerNameText;
		[SerializeField]
		private TMPro.TextMeshProUGUI _playerTitleText;
		[SerializeField]
		private TMPro.TextMeshProUGUI _playerClanText;
		[SerializeField]
		private TMPro.TextMeshProUGUI _ctpBattlesWon;
		[SerializeField]
		private TMPro.TextMeshProUGUI _tdmBattlesWon;
		[SerializeField]
		private TMPro.TextMeshProUGUI _expText;
		[SerializeField]
		private UiRankView _uiRankView;
		[SerializeField]
		private UIElementLeague _uiElementCurrentLeague;
		[SerializeField]
		private UIElementLeague _uiElementMaxLeague;
		[SerializeField]
		private UIElementFavBoat _uiElementFavBoat;
		[SerializeField]
		private UIElementFactionFlag _uiElementFavFactionFlag;
		[SerializeField]
		private CanvasGroup _profileCanvasGroup;
		[SerializeField]
		private CanvasGroup _premiumStatusCanvasGroup;
		[SerializeField]
		private Color _colorPremium;
		[SerializeField]
		private Color _defaultColor;
		[SerializeField]
		private UIElementMedal[] _medalSlots;
		[SerializeField]
		private Image _expProgressBarImg;
		[SerializeField]
		private Image _playerAvatarImg;
		/// <summary>
		/// The id of the profile being shown; it is compared with the local player id to decide
		/// edit controls and to gate SetExp.
		/// </summary>
		private Guid currentPlayerGuid;
		private bool wasInitilized;
		private bool isShowing;

		public object CommandHelper { get; private set; }

		public void RequestPlayerProfile(Guid playerId)
		{
			currentPlayerGuid = playerId;
			RequestPlayerProfileInfo(playerId);
		}

		private void Awake()
		{
			Init();
		}

		/// <summary>
		/// RequestPlayerProfileInfo also calls Init, because a request can reach this component
		/// before its Awake has run; the flag stops listeners from being added twice.
		/// </summary>
		private void Init()
		{
			if (wasInitilized)
				return;
			
			isShowing = false;
			ContainerHolder.Container.BuildUp(this);
			_buttonEditPlayerName.onClick.AddListener(OnPlayerEditClicked);

			_buttonEditAvatar.onClick.AddListener(OnEditAvatarClicked);

			// Experience changes redraw the text and the bar, but SetExp ignores them unless the
			// shown profile is the local player's.
			_experienceModule.OnExperienceChanged.Subscribe(SetExp);

			_gui.OnScreenEvent += OnScreenEvent;
			wasInitilized = true;
		}

		private void OnDestroy()
		{
			_buttonEditPlayerName.onClick.RemoveAllListeners();
			_buttonEditAvatar.onClick.RemoveAllListeners();
			_experienceModule.OnExperienceChanged.Unsubscribe(SetExp);

			_gui.OnScreenEvent -= OnScreenEvent;
		}

		private void OnEnable()
		{
			isShowing = true;
			// The panel stays hidden until a response arrives; a failed response makes it visible
			// again with its fields left as they were.
			ShowProfileLoading(true);
		}

		protected void OnDisable()
		{
			isShowing = false;
		}

		private void DrawPlayerProfile(bool success, SubmarinesPlayerProfile profile)
		{
			if (!success)
			{
				ShowProfileLoading(false);
				return;
			}

			// A successful response that arrives after OnDisable draws nothing; the next OnEnable
			// hides the panel again until a new response arrives.
			if (!isShowing)
			{
				return;
			}

			bool isMyProfile = currentPlayerGuid.Equals(_requestQueue.PlayerId);

			_buttonEditPlayerName.gameObject.SetActive(isMyProfile);

			ShowProfileLoading(false);

			SetPremium(profile.Premium > 0);
			_playerNameText.text = profile.Nick;
			_uiRankView.SetRank(Math.Max(1, profile.Level), isMyProfile, true);
			// The local experience module draws the player's own experience; another player's
			// comes from the loaded profile.
			if (isMyProfile)
			{
				SetExp();
			}
			else
			{
				// For another player the bar fill is profile.Exp divided by the next-level
				// threshold, so 300 of 1200 gives 0.25; the float cast keeps the division from
				// truncating.
				var nextLevelExp = _experienceModule.GetNextLevelExp(Math.Max(1, profile.Level), profile.Exp);
				_expText.text = $"{profile.Exp}/{nextLevelExp}";
				_expProgressBarImg.fillAmount = (float)profile.Exp / nextLevelExp;
			}

			// A null title hides the title text; otherwise the title's DefId must exist in
			// PlayerTitleDefDict.
			var hasTitle = profile.Title != null;
			if (hasTitle)
			{
				var title = _localization.Get(_definitions.PlayerTitleDefDict[profile.Title.DefId].Id);
				_playerTitleText.text = title;
			}
			_playerTitleText.enabled = hasTitle;
			_buttonEditAvatar.enabled = isMyProfile;

			SetAvatar(profile);

			DrawMedals(profile.Achievements.ToArray(), isMyProfile);

			_playerClanText.enabled = false;

			_ctpBattlesWon.text = profile.CtpBattlesWon.ToString("N0");
			_tdmBattlesWon.text = profile.TdmBattlesWon.ToString("N0");

			_uiElementCurrentLeague.SetLeague(profile.League, _localization.Get("ui_profile_curLeague"), (int)profile.LeagueScore);
			_uiElementMaxLeague.SetLeague(profile.MaxLeague, _localization.Get("ui_profile_maxLeague"), (int)profile.BestLeagueScore);

			SetFavorites(profile);
		}

		/// <summary>
		/// When the profile has no favourite boat, the first default submarine's id is used; with
		/// no favourite faction, its Faction name is used and matched against west and east. Any
		/// exception while looking up or showing the boat is logged rather than thrown, so the
		/// faction flag is still set.
		/// </summary>
		private void SetFavorites(SubmarinesPlayerProfile profile)
		{
			var def = _submarinesModule.GetFirstDefaultSubmarine();

			var favBoat = profile.MostPlayedBoatClass ?? def.Id;

			try
			{
				var submarineDef = _definitions.SubmarineDefDict[favBoat];
				_uiElementFavBoat.Initialize(submarineDef);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}

			var favFaction = profile.MostPlayedFaction ?? def.Faction.ToString();

			_uiElementFavFactionFlag.SetupFaction(favFaction);
		}

		private void RequestPlayerProfileInfo(Guid playerId)
		{
			Init();
			
			_playerProfileClient.Get(playerId, DrawPlayerProfile);
		}

		/// <summary>
		/// Alpha 0 with interactable off hides the panel and blocks input while the object stays
		/// active.
		/// </summary>
		private void ShowProfileLoading(bool isLoading)
		{
			_profileCanvasGroup.alpha = isLoading ? 0 : 1;
			_profileCanvasGroup.interactable = !isLoading;
		}

		private void SetPremium(bool hasPremium)
		{
			var targetColor = hasPremium ? _colorPremium : _defaultColor;
			_playerNameText.color = targetColor;
			_premiumStatusCanvasGroup.alpha = hasPremium ? 1 : 0;
		}

		/// <summary>
		/// Each slot index i takes the first achievement whose SlotId equals i, and a slot with no
		/// match is set up empty. For example, with three slots and one achievement at SlotId 2,
		/// slots 0 and 1 are empty and slot 2 shows the medal; a SlotId outside the slot range is
		/// never shown.
		/// </summary>
		private void DrawMedals(Achievement[] achievements, bool isPlayer)
		{
			for (var i = 0; i < _medalSlots.Length; i++)
			{
				var found = false;
				for (var a = 0; a < achievements.Length; a++)
				{
					if (i == achievements[a].SlotId)
					{
						_medalSlots[i].SetupMedal(i, achievements[a], isPlayer);
						found = true;
						break;
					}
				}

				if (!found)
				{
					_medalSlots[i].SetupEmpty(i, isPlayer);
				}
			}
		}

		private void SetExp()
		{
			// Only the local player's profile reads the experience module; DrawPlayerProfile draws
			// other profiles from their loaded data.
			if (!currentPlayerGuid.Equals(_requestQueue.PlayerId))
				return;

			_expText.text = $"{_experienceModule.Exp}/{_experienceModule.NextLevelExp}";
			_expProgressBarImg.fillAmount = _experienceModule.LevelUpProgress;
		}

		private void SetAvatar(SubmarinesPlayerProfile profile)
		{
			// An avatar definition takes precedence over the country sprite; when neither is set,
			// the previous sprite stays.
			if (!Utils.IsNullOrEmpty(profile.Avatar))
			{
				_playerAvatarImg.sprite = _spritesDatabase.GetSprite(_definitions.PlayerAvatarDefDict[profile.Avatar].Id);
			}
			else if (!Utils.IsNullOrEmpty(profile.Country))
			{
				_playerAvatarImg.sprite = _spritesDatabase.GetSprite(profile.Country);
			}
		}

		/// <summary>
		/// На клик кнопки редактирования портрета игрока
		/// </summary>
		private void OnEditAvatarClicked()
		{
			_gui.Show<UIChooseAvatarPopupScreen>(GuiScreenType.Dialog).UpdateView();
		}

		private void OnScreenEvent(GameObject screen, ScreenEvent screenEvent)
		{
			// The profile reloads when any other screen closes while this panel is showing; the
			// panel's own close is excluded by comparing instance ids.
			if (!screen.GetInstanceID().Equals(gameObject.GetInstanceID()) && screenEvent == ScreenEvent.Closing && isShowing)
			{
				RequestPlayerProfile(currentPlayerGuid);
			}
		}

		private void OnBack()
		{
			_gui.GoBack();
			_gui.Close(gameObject);
		}

		private void OnPlayerEditClicked()
		{
			_gui.Show<UIChangeNamePopupScreen>(GuiScreenType.Dialog).UpdateView();
		}
	}
}
