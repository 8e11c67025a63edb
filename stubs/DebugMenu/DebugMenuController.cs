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
    }
}
