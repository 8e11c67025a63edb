using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraviBex.UI
{
    /// <summary>
    /// Opens screens from their prefabs in Resources, named after the screen's component type, and
    /// keeps them in the order they were opened; the last one open is on top.
    /// </summary>
    public class Gui : MonoBehaviour
    {
        private readonly List<MonoBehaviour> _screens = new List<MonoBehaviour>();

        public event Action<GameObject, ScreenEvent> OnScreenEvent = delegate { };

        public MonoBehaviour TopScreen => _screens.Count > 0 ? _screens[_screens.Count - 1] : null;

        public T Show<T>(GuiScreenType type = GuiScreenType.Screen, bool addToHistory = true) where T : MonoBehaviour
        {
            var screen = Instantiate(Resources.Load<GameObject>(typeof(T).Name), transform);
            screen.name = typeof(T).Name;
            var component = screen.GetComponent<T>();
            _screens.Add(component);
            OnScreenEvent(screen, ScreenEvent.DidShow);
            OnScreenEvent(screen, ScreenEvent.OpenFinish);
            return component;
        }

        public void Close(GameObject screen)
        {
            OnScreenEvent(screen, ScreenEvent.WillClose);
            _screens.RemoveAll(s => s.gameObject == screen);
            Destroy(screen);
            OnScreenEvent(screen, ScreenEvent.DidClose);
        }

        /// <summary>
        /// Closes the open screens of type T.
        /// </summary>
        public void Hide<T>(bool addToHistory = true) where T : MonoBehaviour
        {
            foreach (var screen in _screens.FindAll(s => s is T))
            {
                Close(screen.gameObject);
            }
        }

        /// <summary>
        /// The name of the screen under the top one, or an empty string.
        /// </summary>
        public string GetPreviousScreen()
        {
            return _screens.Count > 1 ? _screens[_screens.Count - 2].name : "";
        }

        public void GoBack()
        {
            if (TopScreen != null)
            {
                Close(TopScreen.gameObject);
            }
        }
    }
}
