/*
 * Builds the full scoreboard from the battle result held by BattleResultsModule. SetStats clears
 * the row container, sorts every player's scores and passes them to SetFullStats, which sets the
 * title and creates one row per player. The local player's row is kept in _playerItem so that
 * ShowShadow can show its shadow a frame later, either right away or from OnEnable if the panel
 * was inactive.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using S;
using TMPro;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public partial class UiBattleFullStatsMenu : MonoBehaviour
	{
		private RoundType _roundType;
		[SerializeField]
		private Transform _teamGroupCont;
		[SerializeField]
		private TextMeshProUGUI _additionalTitle;
		[Dependency]
		private ILocalization _localization;
		[SerializeField]
		private UIBattleFullStatsItem _playerPrefab;
		private UIBattleFullStatsItem _playerItem;

		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
		}

		public void SetStats(S.RoundType roundType)
		{
			_roundType = roundType;
			// Destroy is deferred to the end of the frame, so the children stay in place while
			// this loop walks them by index. The shadow that ShowShadow moved here is removed with
			// them.
			for (int i = 0; i < _teamGroupCont.childCount; i++)
				Destroy(_teamGroupCont.GetChild(i).gameObject);
			var statsList = GetStats();
			var statsComparer = new PlayerStatsComparer();
			// Highest weighted score comes first, and equal scores fall back to ascending kills,
			// then assists, then captures. For example, 3 kills with 2 assists (4.0) ties with 2
			// kills with 4 assists (4.0), so the 2-kill player is listed first.
			var sortedPlayersList = statsList.OrderBy(x => x, statsComparer)
				.ThenBy(x => x.kills)
				.ThenBy(x => x.assists)
				.ThenBy(x => x.cpCapturedCount);
			var list = sortedPlayersList.ToList();
			SetFullStats(list, roundType);
		}

		private void SetFullStats(List<S.PlayerScores> stats, S.RoundType roundType)
		{
			// Reads the round type stored by SetStats before this method assigns it again.
			if (_additionalTitle != null)
				_additionalTitle.text = _roundType == RoundType.SURVIVE
					? _localization.Get("survive_mode_scores_title")
					: _localization.Get("TimeLabel");
			_roundType = roundType;
			for (int i = 0; i < stats.Count; i++)
			{
				UIBattleFullStatsItem fullStatsItem =
					Instantiate(_playerPrefab, _teamGroupCont.transform);
				// Team 1 gets the own-team coloring, and i % 2 alternates the row shading.
				var isMyTeam = stats[i].team == 1;
				fullStatsItem.SetColorPosition(isMyTeam, i % 2 == 0);
				fullStatsItem.Init(stats[i], roundType);
				fullStatsItem.transform.SetAsLastSibling();
				if (stats[i].isLocalPlayer)
				{
					_playerItem = fullStatsItem;
					if (gameObject.activeInHierarchy)
						StartCoroutine(ShowShadow());
				}
			}
		}

		private void OnEnable()
		{
			if (_playerItem != null)
				StartCoroutine(ShowShadow());
		}

		private IEnumerator ShowShadow()
		{
			// Waits for the end of the frame so the new row exists before its shadow is shown and
			// moved into the container.
			yield return new WaitForEndOfFrame();
			_playerItem.PlayerShadow.gameObject.SetActive(true);
			_playerItem.PlayerShadow.parent = _teamGroupCont;
		}

		private List<PlayerScores> GetStats()
		{
			var stats = ContainerHolder.Container.Resolve<BattleResultsModule>().Result;
			return stats.PlayerStats.ToList();
		}

		private class PlayerStatsComparer : IComparer<PlayerScores>
		{
			public int Compare(PlayerScores s1, PlayerScores s2)
			{
				// Score = kills + 0.5 × assists + 0.5 × captures; the inverted return values sort
				// higher scores first.
				float killKof = 1;
				float assistKof = 0.5f;
				float kappKof = 0.5f;
				var x1 = s1.kills * killKof + s1.assists * assistKof + s1.cpCapturedCount * kappKof;
				var x2 = s2.kills * killKof + s2.assists * assistKof + s2.cpCapturedCount * kappKof;
				if (x1 < x2) return 1;
				if (x1 > x2) return -1;
				return 0;
			}
		}
	}
}
