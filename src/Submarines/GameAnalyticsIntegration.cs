using GameAnalyticsSDK;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// Sends every statistics event to GameAnalytics as a design event named after it.
    /// </summary>
    public class GameAnalyticsIntegration : MonoBehaviour
    {
        public void Initialize()
        {
            GameAnalytics.Initialize();
            GameStatistics.OnEvent += (eventName, args) => GameAnalytics.NewDesignEvent(eventName);
        }
    }
}
