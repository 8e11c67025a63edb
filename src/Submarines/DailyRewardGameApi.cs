/*
 * Feeds the daily-rewards screen by claiming rewards through the shared-logic command, building
 * display data for each day and offering a rewarded ad. The day marked available is whatever
 * SetCurrentDay last stored. Claimed state comes from the injected module's last claimed day.
 */
using System;
using System.Xml.Serialization;
using DraviBex;
using DraviBex.SharedLogicClient;
using DraviBex.SharedLogic.Modules;
using DraviBex.Utils;
using UnityEngine;

namespace Submarines
{
    public partial class DailyRewardGameApi : MonoBehaviour, IDailyRewardsConcreteGameInterface
    {
        /// <summary>
        /// Holds the list from the last successful Claim; a failed claim leaves it unchanged.
        /// </summary>
        public System.Collections.Generic.List<ChestsRewardDef> _rewardDefs;
        private int currentDay;
        [UnityDI.Dependency]
        private DailyRewardsConcreteModule _dailyRewards;
        [UnityDI.Dependency]
        private DraviBex.Localization.LocalizationData _localizationData;
        [UnityDI.Dependency]
        private AdsManager _adsManager;

        private void Start()
        {
            UnityDI.ContainerHolder.Container.BuildUp(this);
        }

        public bool Claim(bool withBonus)
        {
            var rewards = SharedLogicCommand.DailyRewardsConcreteModule.ClaimAllRewards(withBonus);

            if(rewards == null)
            {
                return false;
            }

            _rewardDefs = rewards;
            return true;
        }

        public void SetCurrentDay(int day)
        {
            currentDay = day;
        }

        public DailyRewardsVisualData GetRewardVisualData(DailyRewardsDef dailyRewardDef)
        {
            // Injects on demand because this can be called before Start has run.
            if(_dailyRewards == null)
            {
                UnityDI.ContainerHolder.Container.BuildUp(this);
            }

            // The definition Id must be a decimal integer, or int.Parse throws. This local shadows
            // the field, which is read below as this.currentDay.
            var currentDay = int.Parse(dailyRewardDef.Id);
            var visualData = new DailyRewardsVisualData();
            
            var lastClaimedDay = _dailyRewards.LastClaimedDay;
            visualData.IsClaimed = currentDay <= lastClaimedDay;
            visualData.IsAvailable = currentDay == this.currentDay;
            // Days past 21 wrap into the range 1 to 21: day 22 gives ((22 - 1) % 21) + 1 = 1, day
            // 42 gives 21, and day 43 gives 1 again.
            visualData.Day = currentDay > 21 ? ((currentDay - 1) % 21) + 1 : currentDay;

            var color = default(Color);
            // If the hex string does not parse, the colour keeps its default value.
            if(ColorUnitls.HexToColor(dailyRewardDef.Color, ref color))
            {
                visualData.Color = color;
            }
            
            visualData.Description = _localizationData.Get(dailyRewardDef.RewardId);
            
            return visualData;
        }

        public void ResetRewards()
        {
            SharedLogicCommand.DailyRewardModule.ResetRewards();
        }

        public void ShowAds(Action<bool> callback)
        {
            // When no ad is ready the callback is invoked with false.
            if(_adsManager.IsReady())
            {
                // The callback gets true only when the ad finishes; a skipped or failed ad never
                // calls it.
                _adsManager.ShowAd(
                    () =>
                    {
                        callback(true);
                    }
                );
            }
            else
            {
                callback(false);
            }
        }
    }
}
