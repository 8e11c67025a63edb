// Stand-in for the debug menu package's controller.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DebugMenu
{
    public class DebugMenuController : MonoBehaviour
    {
        private static DebugMenuController _instance;

        public readonly Dictionary<string, Action> Tabs = new Dictionary<string, Action>();

        /// <summary>
        /// Created on first use, so it exists before any scene loads, and kept across scenes.
        /// </summary>
        public static DebugMenuController Instance
        {
            get
            {
                if (_instance == null)
                {
                    var gameObject = new GameObject("DebugMenu");
                    DontDestroyOnLoad(gameObject);
                    _instance = gameObject.AddComponent<DebugMenuController>();
                }
                return _instance;
            }
        }

        public void AddMenuTab(string name, Action onGui)
        {
            Tabs[name] = onGui;
        }

        // Not in the package: draws the tab as the menu shows it, printing its controls; with a control's
        // label, clicks that control as the tab draws, then draws the tab again.
        public void Draw(string tab, string label = null)
        {
            Action onGui;
            if (!Tabs.TryGetValue(tab, out onGui))
            {
                Debug.Log("No debug tab " + tab);
                return;
            }
            if (label != null && GUILayout.Draw(onGui, label) == null)
            {
                Debug.Log("No control " + label + " in debug tab " + tab);
                return;
            }
            foreach (var control in GUILayout.Draw(onGui))
            {
                Debug.Log("[Debug/" + tab + "] " + control);
            }
        }
    }
}
