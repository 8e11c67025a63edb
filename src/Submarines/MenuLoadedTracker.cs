/*
 * Listens to Unity's scene loads while enabled and raises one of two static events, depending on
 * whether the loaded scene counts as the main menu or as a battle.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Submarines
{
    /// <summary>
    /// Tells whether each loaded scene is the main menu or a battle.
    /// </summary>
    public class MenuLoadedTracker : MonoBehaviour
    {
        /// <summary>
        /// Both events start with an empty delegate, so raising them never meets null even with no
        /// subscribers.
        /// </summary>
        public static event Action MainMenuLoaded = delegate { };
        public static event Action BattleLoaded = delegate { };

        private void OnEnable()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        private void OnDisable()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        /// <summary>
        /// The main menu check runs first, so a scene that passes both checks raises only
        /// MainMenuLoaded, and a scene that passes neither raises nothing.
        /// </summary>
        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (Utilities.IsMainMenu())
            {
                MainMenuLoaded();
            }
            else if (Utilities.IsBattleScene())
            {
                BattleLoaded();
            }
        }
    }
}
