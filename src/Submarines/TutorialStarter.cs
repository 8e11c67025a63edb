/*
 * Launches tutorial scenes when their start screens finish opening. Start keeps only the
 * inspector-configured tutorials not yet completed, then listens to screen events. Each matching
 * open loads the tutorial scene additively and drops that entry, so a tutorial starts at most once
 * per component lifetime.
 */
using System.Collections.Generic;
using DraviBex;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using Sirenix.OdinInspector;
using UnityDI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Submarines
{
    public class TutorialStarter : SerializedMonoBehaviour
    {
        [Dependency] 
        protected Gui _gui;
        
        [Dependency] 
        private TutorialModule _tutorialModule;
        
        [ShowInInspector]
        public Dictionary<TutorialType, string> TutorialAndStartScreen;
        private readonly Dictionary<TutorialType, string> _tutorialAndStartScreen = new Dictionary<TutorialType, string>();
        private void Awake()
        {
            // Injects the dependency fields before Start reads them.
            ContainerHolder.Container.BuildUp(this);
        }

        private void Start()
        {
            foreach (KeyValuePair<TutorialType, string> tutorialAndScreen in TutorialAndStartScreen)
            {
                // The tutorial type's name serves both as the completion id here and as the scene
                // name when loading.
                if (!_tutorialModule.IsTutorialCompleted(tutorialAndScreen.Key.ToString()))
                {
                    _tutorialAndStartScreen.Add(tutorialAndScreen.Key, tutorialAndScreen.Value);
                }
            }
            
            _gui.OnScreenEvent += TryToStartTutorial;
        }

        private void TryToStartTutorial(GameObject screen, ScreenEvent screenEvent)
        {
            if (screenEvent == ScreenEvent.OpenFinish)
            {
                foreach (KeyValuePair<TutorialType, string> tutorialAndScreen in
                    new Dictionary<TutorialType, string>(_tutorialAndStartScreen))
                {
                    // Matches against the current top screen's name, not the screen argument. It
                    // stops after the first match, so one open starts at most one tutorial.
                    if (_gui != null && _gui.TopScreen != null && _gui.TopScreen.name == tutorialAndScreen.Value)
                    {
                        SceneManager.LoadScene(tutorialAndScreen.Key.ToString(), LoadSceneMode.Additive);
                        _tutorialAndStartScreen.Remove(tutorialAndScreen.Key);
                        break;
                    }
                }
            }
        }
    }
}
