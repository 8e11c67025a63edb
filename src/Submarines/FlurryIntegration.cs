/*
 * Forwards game statistics events to the Flurry analytics SDK. Initialize starts a coroutine that
 * opens a Flurry session, logs the device identifier as the user ID and subscribes OnReceiveEvent
 * to GameStatistics.OnEvent. It then waits frame by frame for the social platform's local user to
 * authenticate, and relogs that user's id as the Flurry user ID before setting Initialized. Events
 * raised before authentication are still forwarded, and they are logged under the device
 * identifier.
 */
using System.Collections;
using System.Collections.Generic;
using Analytics;
using MessagePack;
using S;
using SharedLogicClient;
using SharedLogicClient.Battle.Matchmaking;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
namespace Submarines
{
    
    public partial class FlurryIntegration : MonoBehaviour
    {
        /// <summary>
        /// Set to true only at the end of Init. It stays false while the local user is
        /// unauthenticated, because the coroutine keeps waiting.
        /// </summary>
        public bool Initialized { get; private set; }

        
        public void Initialize()
        {
            StartCoroutine(Init());

        }
        IEnumerator Init()
        {
            string userId = SystemInfo.deviceUniqueIdentifier;

            FlurryIOS.SetDebugLogEnabled(Debug.isDebugBuild);
            Flurry.Instance.StartSession("YOUR_FLURRY_IOS_API_KEY", "YOUR_FLURRY_ANDROID_API_KEY");
            Flurry.Instance.LogUserID(userId);
            Debug.Log("Flurry LogUserId: " + userId);

            GameStatistics.OnEvent += OnReceiveEvent;
            // Polls once per frame with no timeout, so the coroutine runs for as long as this
            // component keeps running coroutines.
            while (!Social.localUser.authenticated) { yield return null; }

            userId = Social.localUser.id;
            Flurry.Instance.LogUserID(userId);

            Initialized = true;
            
        }
        void OnDestroy()
        {
           
        }      
        void OnReceivePayment(string productName, string productId, int quantity, double price, string currency, string transactionId)
        {
            Flurry.Instance.LogPayment(productName, productId, quantity, price, currency, transactionId);
        }
        void OnReceiveEvent(string eventName, Dictionary<string, string> args)
        {          
            if (args == null)
            {
                if (Flurry.Instance != null)
                {
                    Flurry.Instance.LogEvent(eventName);
                }
            }
            else
            {
                // An event with more than ten parameters is dropped with an error rather than
                // truncated, so none of its data reaches Flurry.
                if (args.Count > 10)
                {
                    Debug.LogError("Flurry supports only 10 args. There is " + args.Count + " for " + eventName + " event");
                    return;
                }
                if (Flurry.Instance != null)
                {
                    // The keys are copied into a list first because assigning args[key] while
                    // enumerating the dictionary's own key collection would invalidate the
                    // enumerator. Null values are replaced with empty strings in the caller's
                    // dictionary itself.
                    foreach (var key in new List<string>(args.Keys))
                    {
                        if (args[key] == null)
                        {
                            args[key] = string.Empty;
                        }
                    }
                    if (Debug.isDebugBuild)
                    {
                        string messageString = "";
                        foreach (var key in args.Keys)
                        {
                            messageString += key + ": " + args[key] + "\n";
                        }
                        Debug.Log(
                            "FlurryEvent: " +
                            eventName + "\n" + messageString);
                    }
                    Flurry.Instance.LogEvent(eventName, args);
                }
            }
        }
      
    }
}
