/*
 * Checks each frame until ISharedLogic can be resolved, then passes the player's id and name to
 * the base leaderboard once. From then on it runs the base Update. OnClickFakeResult opens the
 * league result menu with fixed season-end values and no server data.
 */
using Devdog.General.ThirdParty.UniLinq;
using DraviBex.ConfigUtils;
using DraviBex.SharedLogicBase;
using DraviBex.UI;
using UnityDI;
using UnityEngine;
using static Submarines.UiLeagueResultMenu;

namespace Submarines
{
    public partial class UiLeaderboardScreenController : UiLeaderboard
    {
        [Dependency]
        private DraviBex.SharedLogic.Modules.PlayerIdentity _identityModule;
        [Dependency]
        private NotificationGui _notificationGui;
        private ISharedLogic _sharedLogic;
        private bool _loggedIn;

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        protected override void Update()
        {
            if (_loggedIn)
            {
                base.Update();
                return;
            }

            // Resolution is retried on later frames while _sharedLogic stays null.
            if (_sharedLogic == null)
            {
                _sharedLogic = ContainerHolder.Container.Resolve<ISharedLogic>();
            }

            if (_sharedLogic == null)
                return;

            SetData(_sharedLogic.PlayerId, _identityModule.PlayerName, "");
            // Set after SetData, so the data is sent once.
            _loggedIn = true;
        }

        public void OnClickFakeResult()
        {
            S.SeasonEndInfo endInfo = new S.SeasonEndInfo();
            endInfo.Season = 3;
            endInfo.GlobalPlace = 5;
            endInfo.LeaguePlace = 5;
            endInfo.DivisionPlace = 5;
            endInfo.LeagueLevel = 5;
            endInfo.LeagueChange = 0;
            endInfo.Score = 1666;

            _notificationGui.Show<UiLeagueResultMenu>().SetData(endInfo);
        }
    }
}
