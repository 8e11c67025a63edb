/*
 * Shows Unity rewarded video ads and hands the reward back to the caller from Update. ShowAd
 * stores the caller's success action and shows the ad if the placement is ready; otherwise it
 * opens a localized notice box. AdCallbackHandler reports each result to the statistics, and only
 * a finished ad raises a flag that Update then consumes to run the stored action. Start must run
 * before ShowAd reaches the notice branch, because that branch needs the injected localization
 * data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

namespace Submarines
{
    public partial class AdsManager : MonoBehaviour
    {
        /// <summary>
        /// Passed to Advertisement.Initialize as its test-mode switch.
        /// </summary>
        [SerializeField]
        private bool _testMode;
        /// <summary>
        /// Set by the result handler and cleared by Update, so the stored action runs once per
        /// finished ad.
        /// </summary>
        private bool _success;
        /// <summary>
        /// Every ShowAd call replaces this, even with null, so only the latest caller is rewarded.
        /// </summary>
        private Action _successCallback;
        [UnityDI.Dependency]
        private DraviBex.Localization.LocalizationData _localizationData;

        private void Start()
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", _testMode);
            UnityDI.ContainerHolder.Container.BuildUp(this);
        }

        private void Update()
        {
            if(_success)
            {
                _success = false;
                if(_successCallback != null)
                {
                    _successCallback();
                }
            }
        }

        public bool IsReady(string zone = "rewardedVideo")
        {
            return Advertisement.IsReady(zone);
        }

        public void ShowAd(Action onSuccess = null, string zone = "rewardedVideo")
        {
            // An empty placement name becomes null before both the readiness check and Show.
            if(string.Equals(zone, ""))
                zone = null;

            ShowOptions options = new ShowOptions();
            options.resultCallback = AdCallbackHandler;
            _successCallback = onSuccess;

            if(Advertisement.IsReady(zone))
            {
                Advertisement.Show(zone, options);
            }
            else
            {
                // The single button does nothing beyond closing the box, and the stored action
                // cannot run on this path.
                MessageBoxScreen.Show(new MessageBoxDef
                {
                    Icon = "message_box_assert",
                    Caption = _localizationData.Get("attention"),
                    Description = _localizationData.Get("no_ads_available"),
                    ButtonALabel = _localizationData.Get("common_ok"),
                    ButtonAAction = () => { }
                });
            }
        }

        private void AdCallbackHandler(ShowResult result)
        {
            switch (result)
            {
                // Skipped and failed results only report a non-watch to the statistics.
                case ShowResult.Finished:
                    Debug.Log("Ad Finished. Rewarding player...");
                    _success = true;

                    GameStatistics.OnVideoWatch(true);
                    break;
                case ShowResult.Skipped:
                    GameStatistics.OnVideoWatch(false);
                    Debug.Log("Ad skipped. Son, I am dissapointed in you");
                    break;
                case ShowResult.Failed:
                    GameStatistics.OnVideoWatch(false);
                    Debug.Log("I swear this has never happened to me before");
                    break;
            }
        }

        private IEnumerator WaitForAd()
        {
            float currentTimeScale = Time.timeScale;
            Time.timeScale = 0f;

            yield return null;

            while(Advertisement.isShowing)
            {
                yield return null;
            }

            Time.timeScale = currentTimeScale;
        }
    }
}
