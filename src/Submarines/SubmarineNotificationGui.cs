/*
 * Shows queued notification pop-ups one at a time over a shared background fader. Awake picks the
 * background: a fresh copy of the assigned prefab if there is one, otherwise the GUI's existing
 * pop-up background. It parents it to the GUI canvas and hides it. ShowNext takes screens from
 * per-type queues in the inherited dictionary, raises the background just below the shown screen
 * and starts its capture. It hides the background again when a queue runs dry.
 */
using System.Collections;
using System.Collections.Generic;
using DraviBex.UI;
using UnityEngine;
using UnityDI;
using Object = UnityEngine.Object;

namespace Submarines
{
    public class SubmarineNotificationGui : NotificationGui
    {
        private SubmarinesCanvasGroupFader _popUpBackgroundInstance;

        [SerializeField]
        private SubmarinesCanvasGroupFader _popUpBackground;

        protected override void Awake()
        {
            base.Awake();
            // Dependencies are injected after base Awake and before the background is chosen.
            ContainerHolder.Container.BuildUp(this);
            if (_popUpBackground != null)
            {
                _popUpBackgroundInstance = Instantiate(_popUpBackground);
            }
            else
            {
                _popUpBackgroundInstance = _gui.PopUpBackgroundInstance as SubmarinesCanvasGroupFader;
            }

            // StartCoroutine runs the body up to its first yield straight away, so the background
            // is reparented before the next line hides it.
            StartCoroutine(SetCanvasToScreen(_popUpBackgroundInstance.gameObject));

            _popUpBackgroundInstance.SetActiveNow(false);
        }

        IEnumerator SetCanvasToScreen(GameObject screen)
        {
            if (screen != null)
            {
                // Passing false keeps the object's local layout rather than its world position.
                screen.transform.SetParent(_gui.Canvas.transform, false);
            }

            yield return null;
        }

        protected override void ShowNext(System.Type screenClass)
        {
            if (_dict.ContainsKey(screenClass))
            {
                if (_dict[screenClass].Count > 0)
                {
                    if (_activeScreen != null)
                    {
                        // While a pop-up is open, a new request returns without dequeuing, so the
                        // next screen waits its turn.
                        return;
                    }

                    _activeScreen = _dict[screenClass].Dequeue();
                    _activeScreen.SetActive(true);

                    // The background is raised before the pop-up, so it sits just under it in
                    // sibling order and captures the screen to blur it.
                    _popUpBackgroundInstance.SetActive(true);
                    _popUpBackgroundInstance.transform.SetAsLastSibling();
                    _activeScreen.transform.SetAsLastSibling();
                    _popUpBackgroundInstance.Capture(true);

                    return;
                }
                else
                {
                    // An empty queue drops its type. The background moves to index 0, so it
                    // renders behind the canvas's other children.
                    _dict.Remove(screenClass);
                    _popUpBackgroundInstance.SetActive(false);
                    _popUpBackgroundInstance.transform.SetSiblingIndex(0); 
                }
            }

            if (_dict.Count > 0)
            {

                // Only the first key in enumeration order is tried. If its queue is empty too, the
                // recursive call removes it and moves on again.
                foreach (KeyValuePair<System.Type, Queue<GameObject>> kvp in _dict)
                {
                    ShowNext(kvp.Key);

                    break;
                }
            }


        }
    }
}
