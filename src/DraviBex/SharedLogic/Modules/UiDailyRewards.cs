/*
 * A daily-rewards pop-up whose reward defs, game interface and notification GUI are injected in
 * Start, just before LoadRewards, which does nothing here. Claiming passes false to the game
 * interface. Going back closes the pop-up through NotificationGui, which then shows the next
 * queued pop-up of its type.
 */
using System.Collections.Generic;
using DraviBex.UI;
using UnityDI;
using UnityEngine;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// The pop-up of the daily rewards.
    /// </summary>
    public class UiDailyRewards : MonoBehaviour
    {
        [Dependency]
        protected List<DailyRewardsDef> _dailyRewardsDefs;
        [Dependency]
        protected IDailyRewardsConcreteGameInterface _gameApi;
        [Dependency]
        protected NotificationGui _notificationGui;

        protected virtual void Start()
        {
            // BuildUp must come before LoadRewards, since the injected fields stay null until it
            // runs.
            ContainerHolder.Container.BuildUp(this);
            LoadRewards();
        }

        public virtual void LoadRewards()
        {
        }

        public virtual void OnClaimClick()
        {
            _gameApi.Claim(false);
        }

        public virtual void OnBack()
        {
            _notificationGui.Close(this);
        }
    }
}
