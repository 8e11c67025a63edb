/*
 * Shows a league division leaderboard in three stacked bands (top, middle and bottom), plus reward
 * bands and a season countdown. SetTopInfo sets the league sprites and restarts the countdown.
 * When the inherited profile request completes, FillLeaderboard sizes the band containers from the
 * module's up and down coefficients, places each row in its band and then sizes the reward bands.
 * The countdown is a coroutine that decrements endLeagueTime once a second. It is restarted from
 * the shared clock on enable and stopped on disable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using UnityEngine;
using UnityEngine.UI;
using UnityDI;
using TMPro;
using System.Linq;
using S;

namespace Submarines
{
    public partial class UiLeaderboardDivisionScreen : UiLeaderboardScreen
    {
        [Dependency]
        private LeaguesModule _leaguesModule;
        [Dependency]
        private DraviBex.ServerClientUtils.SharedTime _sharedTime;
        [Dependency]
        private DraviBex.SharedLogic.Definitions _definitions;
        [Dependency]
        private DraviBex.UI.SpritesDatabase _spritesDatabase;
        [SerializeField]
        private Image _topImage;
        [SerializeField]
        private Image _downImage;
        [SerializeField]
        private Image _allImage;
        [SerializeField]
        private Image _nextImage;
        [SerializeField]
        private Image _previousImage;
        [SerializeField]
        private RectTransform _TopItemTransform;
        [SerializeField]
        private RectTransform _DownItemTransform;
        [SerializeField]
        private RectTransform _AllItemTransform;
        [SerializeField]
        private RectTransform _parent;
        [SerializeField]
        private GameObject _TopItemContainer;
        [SerializeField]
        private GameObject _DownItemContainer;
        [SerializeField]
        private GameObject _rewardContainer;
        [SerializeField]
        private UiLeaderboardRewardItem _rewardPrefab;
        [SerializeField]
        private TextMeshProUGUI _time;
        /// <summary>
        /// Handle of the running countdown, kept so SetEndLeagueTime can stop it before starting
        /// another. Two running copies would each decrement endLeagueTime, so the countdown would
        /// run twice as fast.
        /// </summary>
        private Coroutine _timerCoroutine;
        /// <summary>
        /// Seconds left in the season. The countdown coroutine decrements it in place, and it is
        /// reset to 0 on disable.
        /// </summary>
        private int endLeagueTime;
        /// <summary>
        /// Band container chosen for the row being created in FillLeaderboard.
        /// </summary>
        private Transform parentContainer;

        private readonly Color _colorActive = Color.white;
        private readonly Color _colorInactive = Color.gray;
        private readonly Color _colorTimeWarning = Color.yellow;
        private readonly Color _colorTimeEnd = Color.red;

        public override void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        private void SetActiveImage(Image image, bool active)
        {
            Color targetColor = active ? _colorActive : _colorInactive;
            SetColorImage(image, targetColor);
        }

        private void SetColorImage(Image image, Color color)
        {
            if (image != null)
                image.color = color;
        }

        public override void SetTopInfo(int leagueLvl, long score, int topAmount)
        {
            base.SetTopInfo(leagueLvl, score, topAmount);

            // BuildUp again so the injected fields are set even when this runs before Awake.
            ContainerHolder.Container.BuildUp(this);
            // Find returns null when no league definition has this level, and reading .Id from it
            // then throws.
            Sprite sprite = _spritesDatabase.GetSprite(_definitions.LeagueDefs.Find(a => a.Level == leagueLvl).Id);

            if (_topImage != null)
                _topImage.sprite = sprite;
            if (_downImage != null)
                _downImage.sprite = sprite;
            if (_allImage != null)
                _allImage.sprite = sprite;

            // Set next image
            if (_nextImage != null)
            {
                // FirstOrDefault plus the null check leaves the old sprite on _nextImage when no
                // next level is defined.
                LeagueDef leagueDefNext = _definitions.LeagueDefs.FirstOrDefault(a => a.Level == leagueLvl + 1);
                if (leagueDefNext != null)
                    _nextImage.sprite = _spritesDatabase.GetSprite(leagueDefNext.Id);
            }

            // Set previous image
            if (leagueLvl > 0)
            {
                // Level 0 has no lower league, so the previous image is only updated above it.
                if (_previousImage != null)
                    _previousImage.sprite = _spritesDatabase.GetSprite(_definitions.LeagueDefs.Find(a => a.Level == leagueLvl - 1).Id);
            }

            // Recomputes the countdown from the shared clock each time the header is set.
            SetEndLeagueTime();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Re-enabling restarts the countdown, because disabling stopped it.
            SetEndLeagueTime();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            endLeagueTime = 0;
            // Stops the countdown. SetEndLeagueTime starts a fresh one from the clock on the next
            // enable.
            StopAllCoroutines();
        }

        protected override void FillLeaderboard(Dictionary<Guid, SubmarinesPlayerProfile> profiles)
        {
            if (_data == null)
                return;

            lock (_sync)
            {
                Clean();

                if (_data.Ranks == null)
                    return;

                bool found = false;
                // The top band size rounds up and the bottom band uses Mathf.Round. Example: 20
                // ranks with an up coefficient of 0.25 and a down coefficient of 0.1 give 5 top
                // rows and 2 bottom rows, leaving 13 for the middle.
                double lenghtTopDivision = Math.Ceiling(_data.Ranks.Length * _leaguesModule.GetUpCoeff(_leagueLevel));
                float lenghtDownDivision = Mathf.Round(_data.Ranks.Length * _leaguesModule.GetDownCoeff(_leagueLevel));

                // Set heigth to Divisions
                SetSizeContainer(_TopItemTransform, (int)lenghtTopDivision);
                SetSizeContainer(_DownItemTransform, (int)lenghtDownDivision);
                // Runs after both bands are sized, because it subtracts their heights from the
                // parent's height.
                SetAllContainer((int)(_data.Ranks.Length - lenghtTopDivision - lenghtDownDivision));

                // Create leaderboard
                for (int i = 0; i < _data.Ranks.Length; i++)
                {
                    LeaguePlayerInfo rank = _data.Ranks[i];
                    // With the example of 20 ranks, indices 0 to 4 go to the top band. Indices
                    // above 20 - 2 - 1 = 17 (that is, 18 and 19) go to the bottom band, and 5 to
                    // 17 go to the middle container.
                    if (i < lenghtTopDivision)
                    {
                        parentContainer = _TopItemContainer.transform;
                    }
                    else if (i > _data.Ranks.Length - lenghtDownDivision - 1)
                    {
                        parentContainer = _DownItemContainer.transform;
                    }
                    else
                    {
                        parentContainer = _itemContainer.transform;
                    }

                    UiLeaderboardItem item = Instantiate(_itemPrefab, parentContainer).GetComponent<UiLeaderboardItem>();
                    int tmpRank = i + 1;
                    // Here the highlight matches the name only, unlike the base screen, which also
                    // requires the position to equal MyRank.
                    bool isHighlighted = rank.Name == _playerName;

                    if (!found & isHighlighted)
                        found = true;

                    // profiles must hold every rank's PlayerId, or the indexer throws.
                    item.SetData(() => RequestProfile(rank.PlayerId), tmpRank, rank.Name,
                        rank.Score, isHighlighted, _isGlobalTop, rank.LeagueLevel, profiles[rank.PlayerId]);
                }

                // When the local player is not among the ranks, their own row is appended to the
                // middle container, with no separator.
                if (!found && _data.Ranks.Length > 0 && _showMyRank)
                {
                    UiLeaderboardItem item = Instantiate(_itemPrefab, _itemContainer.transform).GetComponent<UiLeaderboardItem>();
                    item.SetData(() => RequestProfile(_requestQueue.PlayerId), _data.MyRank, _playerName,
                        _score, true, _isGlobalTop, _leagueLevel, profiles[_requestQueue.PlayerId]);
                }

                LeagueRewardDef[] leagueRewards = _leaguesModule.GetRewardDefs(_leagueLevel, _data.Ranks.Length);
                if (leagueRewards != null)
                    SetReward(leagueRewards, _data.Ranks.Length);

                // Cleared so this rank set fills only once, and a later profile reply for it fails
                // the base class's currency check.
                _data = null;
            }
        }

        /// <summary>
        /// Sizes one reward band per definition to cover the rows between the previous definition's
        /// Top and its own, capped at the division length. Example: Tops of 1, 5 and 20 with 30
        /// ranks give bands of 1, 4 and 15 rows; with 3 ranks they give 1, 2 and 0. The running
        /// prevTop expects definitions in ascending Top order.
        /// </summary>
        private void SetReward(LeagueRewardDef[] rewards, int lenghtDivision)
        {
            if (_rewardContainer == null || _rewardPrefab == null)
                return;

            // Old reward bands are removed first. Destroy takes effect at the end of the frame.
            foreach (Transform transform in _rewardContainer.transform)
                Destroy(transform.gameObject);

            int prevTop = 0;
            foreach (LeagueRewardDef r in rewards)
            {
                UiLeaderboardRewardItem rewardItem = Instantiate(_rewardPrefab, _rewardContainer.transform);
                rewardItem.SetViewReward(r.ChestId);
                int itemCount = Mathf.Min(r.Top, lenghtDivision) - prevTop;
                prevTop = Mathf.Min(r.Top, lenghtDivision);
                float calcHeigth = _itemPrefab.GetComponent<LayoutElement>().preferredHeight * itemCount;
                Vector2 newSize = new Vector2(((RectTransform)rewardItem.transform).rect.width, calcHeigth);
                ((RectTransform)rewardItem.transform).sizeDelta = newSize;
            }
        }

        /// <summary>
        /// Sets the container's height to size rows of the item prefab's preferred height, and
        /// hides the container when size is 0.
        /// </summary>
        private void SetSizeContainer(RectTransform container, int size)
        {
            float heightPrefabItem = _itemPrefab.GetComponent<LayoutElement>().preferredHeight;
            if (container != null)
            {
                if(size == 0)
                {
                    container.gameObject.SetActive(false);
                }else
                {
                    container.gameObject.SetActive(true);
                }
                Vector2 newSize = new Vector2(container.rect.width, heightPrefabItem * size);
                container.sizeDelta = newSize;
            }
        }

        private void SetAllContainer(int size)
        {
            float heightPrefabItem = _itemPrefab.GetComponent<LayoutElement>().preferredHeight;
            if (_AllItemTransform != null)
            {
                // The middle band takes at least the space left in the parent after the top and
                // bottom bands. It grows beyond that when its rows need more.
                float calcHeigth = Math.Max(_parent.rect.height - _TopItemTransform.rect.height - _DownItemTransform.rect.height, heightPrefabItem * size);
                Vector2 newSize = new Vector2(_AllItemTransform.rect.width, calcHeigth);
                _AllItemTransform.sizeDelta = newSize;
            }
        }

        // Time till the end of the season
        public TimeSpan GetTimeForEnd(DateTime now)
        {
            // Negative once now is past SeasonEnd, which keeps the countdown from starting.
            return new TimeSpan(SeasonEnd.Ticks - now.Ticks);
        }

        private void SetTimeRerollText(int time)
        {
            // Hours use TotalHours, so spans over a day keep counting up: 97509 seconds show as
            // 27:05:09.
            TimeSpan timeSpan = TimeSpan.FromSeconds(time);
            _time.text = string.Format("{0}:{1}:{2}",
                 ((int)timeSpan.TotalHours).ToString("D2"),
                 timeSpan.Minutes.ToString("D2"),
                 timeSpan.Seconds.ToString("D2"));

            // Red at 2 hours or less, yellow at 8 hours or less, white otherwise.
            _time.color = timeSpan <= TimeSpan.FromHours(2) ? _colorTimeEnd :
                          timeSpan <= TimeSpan.FromHours(8) ? _colorTimeWarning : Color.white;
        }

        private void SetEndLeagueTime()
        {
            // StartCoroutine fails on an inactive object, so this returns early. OnEnable calls it
            // again once the object is active.
            if (!gameObject.activeInHierarchy)
                return;

            // Truncated to whole seconds. From here the countdown runs on this local counter
            // rather than rereading the clock.
            endLeagueTime = (int)GetTimeForEnd(_sharedTime.Now).TotalSeconds;

            if (_timerCoroutine != null)
                StopCoroutine(_timerCoroutine);

            if (endLeagueTime > 0)
                _timerCoroutine = StartCoroutine(UpdateTimeTextCorutine());
        }

        /// <summary>
        /// Each step shows the remaining time, decrements it and waits one second. When it reaches
        /// zero, the text is cleared and the handle released.
        /// </summary>
        private IEnumerator UpdateTimeTextCorutine()
        {
            while (endLeagueTime > 0)
            {
                SetTimeRerollText(endLeagueTime);
                endLeagueTime--;
                yield return new WaitForSeconds(1);
            }
            _time.text = "";
            _timerCoroutine = null;
        }
    }
}
