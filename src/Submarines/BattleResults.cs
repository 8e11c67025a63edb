using System.Collections;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using S;
using UnityDI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Submarines
{
    /// <summary>
    /// Shows the result screen when the hangar loads after a match whose result is not shown yet.
    /// </summary>
    public class BattleResults : MonoBehaviour
    {
        private BattleResult _shownResult;

        private void Awake()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        private void OnDestroy()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (Utilities.IsMainMenu())
            {
                StartCoroutine(ShowNewResult());
            }
        }

        /// <summary>
        /// Waits a frame so that the hangar's own objects, the pop-up queue among them, exist.
        /// </summary>
        private IEnumerator ShowNewResult()
        {
            yield return null;
            var result = ContainerHolder.Container.Resolve<BattleResultsModule>().Result;
            if (result == null || result == _shownResult)
            {
                yield break;
            }
            _shownResult = result;
            ContainerHolder.Container.Resolve<NotificationGui>().Show<UiBattleResultMenu>().ShowResults();
        }
    }
}
