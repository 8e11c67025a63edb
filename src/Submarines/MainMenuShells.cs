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

    public class UiLevelUpScreen : MonoBehaviour
    {
        private int _levelToClaim;
        private PirateBoxChestDef _box;

        public void SetData(int level, PirateBoxChestDef box)
        {
            _levelToClaim = level;
            _box = box;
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

    public class UiRouletteScreen : MonoBehaviour
    {
    }

    public class UiLeaderboardScreenController : MonoBehaviour
    {
    }

}
