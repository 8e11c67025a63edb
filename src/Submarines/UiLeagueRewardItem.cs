/*
 * Displays one league card: its icon, its name, its rank label, the player's place and the
 * player's points. Each setter skips any image or text field left unassigned, so a prefab can
 * leave parts out.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Submarines
{
    public partial class UiLeagueRewardItem : MonoBehaviour
    {
        [SerializeField]
        private UnityEngine.UI.Image _leagueIcon;
        [SerializeField]
        private TextMeshProUGUI _leagueNameText;
        [SerializeField]
        private TextMeshProUGUI _leagueRankText;
        [SerializeField]
        private TextMeshProUGUI _placeText;
        [SerializeField]
        private TextMeshProUGUI _pointsText;

        public void SetLeagueIcon(Sprite icon)
        {
            if (_leagueIcon != null)
                _leagueIcon.sprite = icon;
        }
        
        public void SetLeagueName(string name, string rank)
        {
            if (_leagueNameText != null)
                _leagueNameText.text = name;

            if (_leagueRankText != null)
                _leagueRankText.text = rank;
        }
        
        /// <summary>
        /// Place and points are written with the default integer formatting, without digit
        /// grouping.
        /// </summary>
        public void SetPlayerPlace(int place, long points)
        {
            if (_placeText != null)
                _placeText.text = place.ToString();
            
            if (_pointsText != null)
                _pointsText.text = points.ToString();
        }
    }
}
