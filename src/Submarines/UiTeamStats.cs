/*
 * Shows one team's short scoreboard. SetStats sorts the given players by weighted score, clears
 * the rows from the previous call and creates one row per player with alternating backgrounds. The
 * local player's row is kept in _playerItem, and its shadow is shown a frame later, or from
 * OnEnable if the panel was inactive.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using S;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UiTeamStats : MonoBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI _teamTitleText;
		[SerializeField]
		private Transform _teamGroupCont;
		[SerializeField]
		private UiPlayerBaseStatItem _playerPrefab;
		private UiPlayerBaseStatItem _playerItem;
		/// <summary>
		/// Rows created by the last SetStats call, kept so Clear can destroy them.
		/// </summary>
		private readonly List<UiPlayerBaseStatItem> _items = new List<UiPlayerBaseStatItem>();

		public void SetStats(string teamTitle, List<PlayerScores> stats, RoundType roundType)
		{
			var statsComparer = new PlayerStatsComparer();
			var sortedPlayersList = stats.OrderBy(x => x, statsComparer)
				.ThenBy(x => x.kills)
				.ThenBy(x => x.assists)
				.ThenBy(x => x.cpCapturedCount);
			PlayerScores[] summaryArray = sortedPlayersList.ToArray();
			_teamTitleText.text = teamTitle;
			Clear();
			for (int i = 0; i < summaryArray.Length; i++)
			{
				UiPlayerBaseStatItem teamItem = Instantiate(_playerPrefab, _teamGroupCont);
				teamItem.Init(summaryArray[i], roundType);
				// Overrides the background that Init set, applying row striping; the local player
				// keeps _playerAlpha.
				teamItem.SetBkgColor(i % 2 == 0, summaryArray[i].isLocalPlayer);
				// Activated explicitly, so the row shows whatever the prefab's active state is.
				teamItem.gameObject.SetActive(true);
				teamItem.transform.SetAsLastSibling();
				_items.Add(teamItem);
				if (summaryArray[i].isLocalPlayer)
				{
					_playerItem = teamItem;
					if (gameObject.activeInHierarchy)
						StartCoroutine(ShowShadow());
				}
			}
		}

		private void Clear()
		{
			// The shadow is reparented out of its row, so destroying the rows alone would not
			// remove it.
			if (_playerItem != null)
				Destroy(_playerItem.PlayerShadow.gameObject);
			foreach (var item in _items)
			{
				Destroy(item.gameObject);
			}

			_items.Clear();
		}

		private void OnEnable()
		{
			if (_playerItem != null)
				StartCoroutine(ShowShadow());
		}

		private IEnumerator ShowShadow()
		{
			yield return new WaitForEndOfFrame();
			_playerItem.PlayerShadow.gameObject.SetActive(true);
			_playerItem.PlayerShadow.SetParent(_teamGroupCont);
		}

		private class PlayerStatsComparer : IComparer<PlayerScores>
		{
			public int Compare(PlayerScores s1, PlayerScores s2)
			{
				// Same weighting as the full table: kills + 0.5 × assists + 0.5 × captures, with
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
