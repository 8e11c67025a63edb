// Shells of the screens and parts that the menus use, till their own files join the build.
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using S;
using UnityEngine;

namespace Submarines
{

    public class UIPlayerProfileScreen : MonoBehaviour
    {
    }

    public class UiSubmarineChatWindow : MonoBehaviour
    {
        public bool IsShow { get; private set; }

        public void Show()
        {
            IsShow = true;
        }
    }

    public class UiLeagueResultMenu : MonoBehaviour
    {
        private SeasonEndInfo _seasonEndInfo;

        public int Season => _seasonEndInfo == null ? 0 : _seasonEndInfo.Season;

        public void SetData(SeasonEndInfo seasonEndInfo)
        {
            _seasonEndInfo = seasonEndInfo;
        }
    }

    public class UiPlayerInfoItem : MonoBehaviour
    {
        public void SetData(string name, int rank, bool isPlayer = true, bool isSimpleRank = false)
        {
        }

        public void SetData(SubmarinesPlayerProfile profile, bool isPlayer = true, bool isSimpleRank = false)
        {
        }

        public void SetData(bool isSimpleRank = false)
        {
        }

        public void SetColorAndFont(bool isPlayer, Color color)
        {
        }
    }

    public class UiLeaderboardScreenController : MonoBehaviour
    {
    }

}
