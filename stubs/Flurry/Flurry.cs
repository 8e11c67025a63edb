// Stands in for the Flurry analytics plugin: it records what it is sent and prints each event.
using System.Collections.Generic;

namespace Analytics
{
    public class Flurry
    {
        public static Flurry Instance { get; } = new Flurry();

        public readonly List<(string Name, Dictionary<string, string> Args)> Events = new List<(string Name, Dictionary<string, string> Args)>();

        public string UserId { get; private set; }

        /// <summary>
        /// StartSession does nothing here, whereas the plugin starts a Flurry session with the
        /// platform's key.
        /// </summary>
        public void StartSession(string iosApiKey, string androidApiKey)
        {
        }

        public void LogUserID(string userId)
        {
            UserId = userId;
        }

        public void LogEvent(string eventName)
        {
            Events.Add((eventName, null));
            UnityEngine.Debug.Log("Flurry event: " + eventName);
        }

        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            Events.Add((eventName, new Dictionary<string, string>(parameters)));
            UnityEngine.Debug.Log("Flurry event: " + eventName);
        }

        public void LogPayment(string productName, string productId, int quantity, double price, string currency, string transactionId)
        {
        }
    }

    public static class FlurryIOS
    {
        public static void SetDebugLogEnabled(bool enabled)
        {
        }
    }
}
