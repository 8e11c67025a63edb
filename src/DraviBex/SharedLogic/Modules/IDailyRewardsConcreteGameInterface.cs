/*
 * Game-specific daily reward operations: claiming, setting the day, reward visuals, resetting and
 * ads.
 */
using System;

namespace DraviBex.SharedLogic.Modules
{
    public interface IDailyRewardsConcreteGameInterface
    {
        bool Claim(bool withBonus);

        void SetCurrentDay(int day);

        DailyRewardsVisualData GetRewardVisualData(DailyRewardsDef dailyRewardDef);

        void ResetRewards();

        void ShowAds(Action<bool> callback);
    }
}
