/*
 * Displays a single leaderboard row: rank, score, player info through UiPlayerInfoItem and an
 * optional league title. SetData stores a click callback for the button and picks an alternating
 * background. It then applies or clears the highlight, which overrides the background, the score
 * color and the name style.
 */
using Coffee.UIEffects;
using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using UnityDI;

namespace Submarines
{
    public partial class UiLeaderboardItem : MonoBehaviour
    {
        [SerializeField]
        private Button _button;
        [SerializeField]
        private TextMeshProUGUI _rank;
        [SerializeField]
        private TextMeshProUGUI _score;
        [SerializeField]
        private UiPlayerInfoItem _name;
        [SerializeField]
        private UiLeaderboardNameItem _nameLeague;
        [SerializeField]
        private Image _bkgImage;
        [SerializeField]
        private Image _selectedImage;
        [SerializeField]
        private Color _colorBkg1;
        [SerializeField]
        private Color _colorBkg2;
        [SerializeField]
        private Color _colorBkgSelect;
        [SerializeField]
        private Color _colorSelect;
        private Color _defaultColorBkg;
        /// <summary>
        /// Set by SetData; clicks before that do nothing.
        /// </summary>
        private Action _callback;

        private void Awake()
        {
            Init();
        }

        private void Init()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        private void Start()
        {
            // The listener is added once in Start and removed in OnDestroy, so each instance holds
            // a single subscription.
            _button.onClick.AddListener(OnClick);
        }

        private void OnDestroy()
        {
            _button.onClick.RemoveListener(OnClick);
        }

        private void OnClick()
        {
            _callback?.Invoke();
        }

        public void SetData(Action onClick, int rank, string name, long score, bool highlight, bool isGlobalTop, int leagueLevel, SubmarinesPlayerProfile profile)
        {
            // profile must be non-null, since Nick is read here.
            Debug.Log("SetItem " + rank + " | " + name + " | " + score + " Profile: " + profile.Nick);

            _callback = onClick;
            SetRankText(rank);
            SetScoreText(score);
            // Even ranks take _colorBkg1 and odd ranks _colorBkg2, so rank 1 uses _colorBkg2 and
            // rank 2 uses _colorBkg1. The value is stored because SetHighlight(false) restores it,
            // so it must be set before SetHighlight runs.
            _defaultColorBkg = rank % 2 == 0 ? _colorBkg1 : _colorBkg2;
            SetBkgColorImage(_bkgImage, _defaultColorBkg);
            SetHighlight(highlight);
            // The league title is shown only on global top boards.
            SetNameLeagueText(leagueLevel, isGlobalTop);
            _name.SetData(profile, false, false);
        }

        private void SetRankText(int rankValue)
        {
            if (_rank != null)
                _rank.text = rankValue.ToString();
        }

        private void SetScoreText(long scoreValue)
        {
            if (_score != null)
                _score.text = scoreValue.ToString();
        }

        private void SetNameLeagueText(int level, bool active)
        {
            if (_nameLeague == null)
                return;

            if (active)
            {
                GameObjectUtils.SetActiveFast(_nameLeague.gameObject, true);
                _nameLeague.SetDataLeagueTitle(level);
                return;
            }
            GameObjectUtils.SetActiveFast(_nameLeague.gameObject, false);
        }

        private void SetSelectedImage(bool active)
        {
            if (_selectedImage != null)
                _selectedImage.enabled = active;
        }

        private void SetBkgColorImage(Image image, Color color)
        {
            if (image != null)
                image.color = color;
        }

        private void SetColorText(TextMeshProUGUI text, Color color)
        {
            if (text != null)
                text.color = color;
        }

        /// <summary>
        /// Highlighted rows get _colorSelect text and a _colorBkgSelect background. Other rows get
        /// white text and the stored alternating background.
        /// </summary>
        private void SetHighlight(bool active)
        {
            Color highlightedColor = active ? _colorSelect : Color.white;
            Color bkgColor = active ? _colorBkgSelect : _defaultColorBkg;

            SetSelectedImage(active);

            _name.SetColorAndFont(active, highlightedColor);

            SetColorText(_score, highlightedColor);
            SetBkgColorImage(_bkgImage, bkgColor);
        }
    }
}
