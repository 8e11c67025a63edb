/*
 * Turns a rank list into leaderboard rows. SetData stores the local player's name, score and
 * league and fills the header. UpdateRanks stores the rank set under _sync and asks the profile
 * client for every listed player plus the local one. When the reply arrives and the rank set is
 * still current, FillProfiles checks it and FillLeaderboard rebuilds the rows, appending the local
 * player's own row after a separator when they are not in the list. Subclasses override SetTopInfo
 * and FillLeaderboard.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityDI;
using UnityEngine.Serialization;
using TMPro;
using DraviBex.UI;
using S;

namespace Submarines
{
    public partial class UiLeaderboardScreen : MonoBehaviour
    {
        [Dependency]
        protected DraviBex.ServerClientUtils.RequestQueue _requestQueue;
        [Dependency]
        private SubmarinesPlayerProfileClient _playerProfileClient;
        [Dependency]
        private Gui _gui;
        [SerializeField]
        private UiLeaderboardNameItem _topName;
        [SerializeField]
        private TextMeshProUGUI _topLabel;
        [SerializeField]
        protected GameObject _itemContainer;
        [SerializeField]
        protected UiLeaderboardItem _itemPrefab;
        [SerializeField]
        private GameObject _separatorPrefab;
        [SerializeField]
        private UnityEngine.UI.Slider _contentSlider;
        [SerializeField]
        protected bool _isGlobalTop;
        [SerializeField]
        protected bool _showMyRank;
        /// <summary>
        /// Guards _data between UpdateRanks and FillLeaderboard.
        /// </summary>
        protected readonly object _sync = new object();
        /// <summary>
        /// Rank set waiting for profiles. It is null once filled, so each set is drawn only once.
        /// </summary>
        protected UiLeaderboardScreenData _data;
        protected string _playerName;
        protected long _score;
        protected int _leagueLevel;
        private bool _isShowing;

        // Start of the current season
        public DateTime SeasonStart { get; set; }
        // Ending the current season
        public DateTime SeasonEnd { get; set; }

        public virtual void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        /// <summary>
        /// Must run before ranks are filled, since rows are highlighted by comparing against
        /// _playerName.
        /// </summary>
        public void SetData(string playerName, long score, int leagueLvl, int topAmount)
        {
            _playerName = playerName;
            _score = score;
            _leagueLevel = leagueLvl;

            SetTopInfo(leagueLvl, score, topAmount);
        }

        public virtual void SetTopInfo(int leagueLvl, long score, int topAmount)
        {
            // BuildUp here covers calls made before Awake.
            ContainerHolder.Container.BuildUp(this);
            if (_topName != null)
                _topName.SetDataLeagueTitle(leagueLvl, score);

            SetTopLabel(topAmount);
        }

        protected virtual void SetTopLabel(int label)
        {
            if (_topLabel != null)
                _topLabel.text = label.ToString();
        }

        public void UpdateRanks(LeaguePlayerInfo[] ranks, int myRank)
        {
            // An empty or null list is ignored, and the existing rows stay.
            if (ranks == null || ranks.Length == 0)
                return;

            lock (_sync)
            {
                _data = new UiLeaderboardScreenData
                {
                    Ranks = ranks,
                    MyRank = myRank
                };

                List<Guid> ids = _data.Ranks.Select(rank => rank.PlayerId).ToList();
                // Adds the local player's id so the own-rank row has a profile even when they are
                // not listed, without a duplicate when they are.
                if (!ids.Contains(_requestQueue.PlayerId))
                    ids.Add(_requestQueue.PlayerId);


                // The callback may arrive later; it fills only while _data is still the rank set
                // it asked for, so a newer UpdateRanks drops the older reply.
                var data = _data;
                _playerProfileClient.Get(ids.ToArray(), (success, profiles) =>
                {
                    if (_data == data)
                        FillProfiles(success, profiles);
                });
            }
        }

        private void FillProfiles(bool success, SubmarinesPlayerProfile[] profiles)
        {
            if (_itemContainer == null)
                return;

            if (!success)
                return;

            // Too few profiles is logged and nothing is rebuilt; _data stays set.
            if (profiles.Length < _data.Ranks.Length)
            {
                Debug.LogError("ERROR. UiLeaderboardScreen : FillProfiles -  profiles.Length " + profiles.Length + " vs " + _data.Ranks.Length);
                return;
            }

            // ToDictionary throws if two profiles share a PlayerId.
            var profilesDictionary = profiles.ToDictionary(p => p.PlayerId);

            FillLeaderboard(profilesDictionary);
        }

        protected virtual void FillLeaderboard(Dictionary<Guid, SubmarinesPlayerProfile> profiles)
        {
            if (_data == null)
                return;

            lock (_sync)
            {
                Clean();

                if (_data.Ranks == null)
                    return;

                bool found = false;

                // Create leaderboard
                for (int i = 0; i < _data.Ranks.Length; i++)
                {
                    LeaguePlayerInfo rank = _data.Ranks[i];
                    UiLeaderboardItem item = Instantiate(_itemPrefab, _itemContainer.transform).GetComponent<UiLeaderboardItem>();
                    int tmpRank = i + 1;
                    // Both name and position must match, so another player with the same name at a
                    // different rank is not highlighted.
                    bool isHighlighted = rank.Name == _playerName && tmpRank == _data.MyRank;

                    if (!found & isHighlighted)
                        found = true;

                    item.SetData(() => RequestProfile(rank.PlayerId), tmpRank, rank.Name,
                        rank.Score, isHighlighted, _isGlobalTop, rank.LeagueLevel, profiles[rank.PlayerId]);
                }

                // The own row is added only when enabled and when the player was not highlighted
                // above. It shows MyRank rather than a list index.
                if (!found && _data.Ranks.Length > 0 && _showMyRank)
                {
                    GameObject separator = Instantiate(_separatorPrefab, _itemContainer.transform);
                    UiLeaderboardItem item = Instantiate(_itemPrefab, _itemContainer.transform).GetComponent<UiLeaderboardItem>();
                    item.SetData(() => RequestProfile(_requestQueue.PlayerId), _data.MyRank, _playerName,
                        _score, true, _isGlobalTop, _leagueLevel, profiles[_requestQueue.PlayerId]);
                }
                
                _data = null;
            }
        }

        protected void RequestProfile(Guid playerId)
        {
            // Opens the profile screen and asks it to load the clicked player.
            _gui.Show<UIProfileViewScreen>(GuiScreenType.Screen, false)
                .RequestPlayerProfile(playerId);
        }

        protected void Clean()
        {
            if (_itemContainer == null)
                return;

            // Destroy is deferred to the end of the current frame, so the old rows still exist
            // while the new ones are created.
            foreach (Transform transform in _itemContainer.transform)
                Destroy(transform.gameObject);
        }

        protected void SetSliderValue(float valueSlider)
        {
            if (_contentSlider != null)
                _contentSlider.value = valueSlider;
        }


        protected virtual void OnEnable()
        {
            _isShowing = true;
        }

        protected virtual void OnDisable()
        {
            _isShowing = false;
        }

        protected class UiLeaderboardScreenData
        {
            public LeaguePlayerInfo[] Ranks;
            public int MyRank;
        }
    }
}
