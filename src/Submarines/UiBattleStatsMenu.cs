/*
 * Shows the stats part of the result screen. Init stores the result and writes the map name and
 * battle time. It then either opens the full scoreboard straight away (survival mode, with both
 * view buttons hidden) or fills the two short team panels and shows the short view. The buttons
 * wired in Awake switch between the short view, the full view and the rewards. Awake also injects
 * the localization that every label uses.
 */
using System;
using System.Linq;
using DraviBex.Localization;
using S;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UiBattleStatsMenu : MonoBehaviour
	{
		[SerializeField]
		private Button _rewardsBtn;
		[SerializeField]
		private Button _fullStatBtn;
		[SerializeField]
		private Button _shortStatsBtn;
		private BattleResult _battleResult;
		[SerializeField]
		private UiBattleFullStatsMenu _fullStatsPanel;
		[SerializeField]
		private UiTeamStats _yourTeamStats;
		[SerializeField]
		private UiTeamStats _enemyTeamStats;
		[Dependency]
		private ILocalization _localizationData;
		[SerializeField]
		private CanvasGroup _rewardsCanvas;
		[SerializeField]
		private CanvasGroup _resultCanvas;
		[SerializeField]
		private CanvasGroup _fullResultsCanvas;
		[SerializeField]
		private CanvasGroup _shortResultsCanvas;
		[SerializeField]
		private TextMeshProUGUI _locationText;
		[SerializeField]
		private TextMeshProUGUI _timeText;

		public void Awake()
		{
			if (_rewardsBtn != null)
				_rewardsBtn.onClick.AddListener(OnShowRewards);
			if (_fullStatBtn != null)
				_fullStatBtn.onClick.AddListener(OnShowFullResults);
			if (_shortStatsBtn != null)
				_shortStatsBtn.onClick.AddListener(OnShowShortResults);
			ContainerHolder.Container.BuildUp(this);
		}

		private void OnDestroy()
		{
			if (_fullStatBtn != null)
				_fullStatBtn.onClick.RemoveAllListeners();
			if (_rewardsBtn != null)
				_rewardsBtn.onClick.RemoveAllListeners();
			if (_shortStatsBtn != null)
				_shortStatsBtn.onClick.RemoveAllListeners();
		}

		public void Init(BattleResult result)
		{
			_battleResult = result;
			SetBattleInfo(_battleResult);
			// Survival results go straight to the full table, and hiding both buttons leaves no
			// way to switch to the short view.
			if (_battleResult.GameMode == (int) RoundType.SURVIVE)
			{
				OnShowFullResults();
				if (_fullStatBtn != null)
					_fullStatBtn.gameObject.SetActive(false);
				if (_shortStatsBtn != null)
					_shortStatsBtn.gameObject.SetActive(false);
			}
			else
			{
				SetStats(_battleResult);
				SetFullView(false);
			}
		}

		private void SetStats(BattleResult result)
		{
			var local = result.PlayerStats.Find(x => x.isLocalPlayer);
			// If the list has no local player, the split falls back to team 0 as "your team".
			var team = 0;
			if (local != null)
				team = local.team;
			var yourPlayers = from x in result.PlayerStats where x.team == team select x;
			_yourTeamStats.SetStats(_localizationData.Get("YourTeam"), yourPlayers.ToList(),
				(RoundType) result.GameMode);
			var enemyPlayers = from x in result.PlayerStats where x.team != team select x;
			// A result with only one team hides the enemy panel instead of showing it empty.
			if (enemyPlayers.Count() == 0)
			{
				_enemyTeamStats.gameObject.SetActive(false);
				return;
			}

			_enemyTeamStats.SetStats(_localizationData.Get("EnemyTeam"), enemyPlayers.ToList(),
				(RoundType) result.GameMode);
		}

		private void OnShowRewards()
		{
			_rewardsCanvas.alpha = 1;
			_rewardsCanvas.blocksRaycasts = true;
			_resultCanvas.alpha = 0;
			_resultCanvas.blocksRaycasts = false;
		}

		private void OnShowFullResults()
		{
			// The full table is rebuilt on every press, replacing the previous rows.
			if (_fullStatsPanel != null)
				_fullStatsPanel.SetStats((RoundType) _battleResult.GameMode);
			SetFullView(true);
		}

		private void OnShowShortResults()
		{
			SetFullView(false);
		}

		/// <summary>
		/// Only alpha is toggled, and each button leads to the other view: the full view shows the
		/// short-stats button and hides the full-stats button.
		/// </summary>
		private void SetFullView(bool isFull)
		{
			if (_fullResultsCanvas != null)
				_fullResultsCanvas.alpha = isFull ? 1 : 0;
			if (_shortStatsBtn != null)
				_shortStatsBtn.gameObject.SetActive(isFull);
			if (_shortResultsCanvas != null)
				_shortResultsCanvas.alpha = isFull ? 0 : 1;
			if (_fullStatBtn != null)
				_fullStatBtn.gameObject.SetActive(!isFull);
		}

		private void SetBattleInfo(BattleResult result)
		{
			if (_locationText != null && !string.IsNullOrEmpty(result.MapNameString))
				_locationText.text = _localizationData.Get(result.MapNameString);
			// EndTimestamp is read as 100 ns ticks, so 1,800,000,000 ticks is 180 s and prints as
			// 00:03:00. Whole days are not shown.
			TimeSpan ts = TimeSpan.FromTicks(result.EndTimestamp);
			string elapsedTime = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
			if (_timeText != null)
				_timeText.text = string.Format(_localizationData.Get("TimeBattle"), elapsedTime);
		}
	}
}
