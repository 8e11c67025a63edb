/*
 * Startup task that initializes GameAnalytics and Flurry and, on the first launch, reports that
 * launch once Flurry is ready.
 */
using System.Collections;
using DraviBex.SharedLogicClient;
using DraviBex.TaskQueueLib;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    public partial class TaskInitGameStatistics : Task
    {
        [Dependency]
        private GameAnalyticsIntegration _gameAnalyticsIntegration;
        [Dependency]
        private FlurryIntegration _flurryIntegration;

        [Dependency]
        private DraviBex.Utils.UpdateProvider _updateProvider;

        public override void Run()
        {
            ContainerHolder.Container.BuildUp(this);
            _gameAnalyticsIntegration.Initialize();
            _flurryIntegration.Initialize();

            // The task completes right away; the first-launch report finishes later on the update
            // provider's coroutine, and setting WasFirstLaunch afterwards keeps it from repeating.
            if (!PlayerPrefsUtility.GetBool("WasFirstLaunch"))
            {
                _updateProvider.StartCoroutine(WaitInitialize());
            }

            OnComplete(this);
        }

        private IEnumerator WaitInitialize()
        {
            var waitForEndOfFrame = new WaitForEndOfFrame();
            // Checks once per frame end until Flurry reports it is initialized.
            while (!_flurryIntegration.Initialized)
            {
                yield return waitForEndOfFrame;
            }
            GameStatistics.OnFirstGameLaunch();
            PlayerPrefsUtility.SetBool("WasFirstLaunch", true);
        }
    }
}
