/*
 * Shows a league's icon, its localized name and optionally a score, all colored by league.
 * Dependencies are injected through Init, so SetDataLeagueTitle works even when called before
 * Awake. The one-argument overload computes the league color into a field, which the two-argument
 * overload then reuses for the score.
 */
using UnityEngine;
using TMPro;
using UnityDI;
using UnityEngine.UI;
using DraviBex.SharedLogic.Modules;

namespace Submarines
{
    public partial class UiLeaderboardNameItem : MonoBehaviour
    {
        [Dependency]
        private DraviBex.Leagues.LeaguesExampleGameInterface _api;
        [Dependency]
        private DraviBex.Localization.ILocalization _localization;
        [Dependency]
        private DraviBex.SharedLogic.Definitions _definitions;
        [Dependency]
        private DraviBex.UI.SpritesDatabase _spritesDatabase;
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private TextMeshProUGUI _name;
        [SerializeField]
        private TextMeshProUGUI _point;
        [SerializeField]
        private System.Collections.Generic.List<Color> _colorLeague = new System.Collections.Generic.List<Color>();
        /// <summary>
        /// League color from the last SetDataLeagueTitle call, reused by SetPoint.
        /// </summary>
        private Color color;
        /// <summary>
        /// Prevents a second BuildUp when both Awake and SetDataLeagueTitle call Init.
        /// </summary>
        private bool initialized;

        private void Awake()
        {
            Init();
        }

        private void Init()
        {
            if (initialized)
                return;

            ContainerHolder.Container.BuildUp(this);
            initialized = true;
        }

        public void SetDataLeagueTitle(int leagueLvl)
        {
            Init();

            string leagueName = _api.GetLeagueName(leagueLvl);
            string localizedName = _localization.Get(leagueName);
            // The color is looked up by the unlocalized name, because GetColorLeagueName matches
            // those keys.
            color = GetColorLeagueName(leagueName);

            SetIcon(leagueLvl);
            SetLeagueName(localizedName, color);
        }

        public void SetDataLeagueTitle(int leagueLvl, long score)
        {
            ContainerHolder.Container.BuildUp(this);
            // Must run before SetPoint, because it sets color.
            SetDataLeagueTitle(leagueLvl);
            SetPoint(score, color);
        }

        private void SetIcon(int leagueLvl)
        {
            if (_icon == null)
                return;

            // Find returns null when no definition has this level, and reading .Id from it then
            // throws.
            _icon.sprite = _spritesDatabase.GetSprite(_definitions.LeagueDefs.Find(a => a.Level == leagueLvl).Id);
        }

        private void SetLeagueName(string name, Color color)
        {
            if (_name == null)
                return;

            // The name passed in is already localized.
            _name.text = name;
            _name.color = color;
        }

        private void SetPoint(long score, Color color)
        {
            if (_point == null)
                return;

            _point.text = score.ToString();
            _point.color = color;
        }

        /// <summary>
        /// Maps each known league name to an index into _colorLeague; any other name falls back to
        /// index 0. Returns white when the list is empty or too short, for example DiamondLeague
        /// with only three colors.
        /// </summary>
        protected Color GetColorLeagueName(string nameLeague)
        {
            if (_colorLeague.Count == 0)
                return Color.white;
            
            int indx = 0;
            switch (nameLeague)
            {
                case "BronzeLeague":
                    indx = 0;
                    break;
                case "SilverLeague":
                    indx = 1;
                    break;
                case "GoldLeague":
                    indx = 2;
                    break;
                case "PlatinumLeague":
                    indx = 3;
                    break;
                case "DiamondLeague":
                    indx = 4;
                    break;
                case "ChampionLeague":
                    indx = 5;
                    break;
            }

            if (_colorLeague.Count > indx)
                return _colorLeague[indx];

            return Color.white;
        }
    }
}
