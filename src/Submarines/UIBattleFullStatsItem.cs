using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// A row of the full results table, tinted by its side and striped by its place.
    /// </summary>
    public class UIBattleFullStatsItem : UiPlayerBaseStatItem
    {
        [SerializeField]
        private Color _myTeamColor = Color.white;
        [SerializeField]
        private Color _enemyTeamColor = Color.white;

        public void SetColorPosition(bool isMyTeam, bool isEven)
        {
            SetColorImage(_panelBkg, isMyTeam ? _myTeamColor : _enemyTeamColor);
            SetBkgColor(isEven);
        }
    }
}
