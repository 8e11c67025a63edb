// Stands in for the GameAnalytics SDK: it records the design events it is sent.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
    public class GameAnalytics : UnityEngine.MonoBehaviour
    {
        public static readonly List<string> DesignEvents = new List<string>();

        public static void Initialize()
        {
        }

        public static void NewDesignEvent(string eventName)
        {
            DesignEvents.Add(eventName);
        }
    }
}
