using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraviBex.UI
{
    /// <summary>
    /// Opens screens from their prefabs in Resources, named after the screen's component type.
    /// Screens are kept in the order they were opened and only the top one is visible; dialogs
    /// and overlays are kept apart from them.
    /// </summary>
    public class Gui : MonoBehaviour
    {
        private class Entry
        {
            public MonoBehaviour Component;
            public GuiScreenType Type;
            public bool AddToHistory;
        }

        private readonly List<Entry> _entries = new List<Entry>();
        private CanvasGroupFader _popUpBackgroundInstance;

        public event Action<GameObject, ScreenEvent> OnScreenEvent = delegate { };

        public event Action<Component, Component> OnChangeScreen = delegate { };

        public bool IsLoading { get; set; }

        public MonoBehaviour TopScreen => Top(GuiScreenType.Screen);

        public MonoBehaviour TopOverlay => Top(GuiScreenType.Overlay);

        public MonoBehaviour TopDialog => Top(GuiScreenType.Dialog);

        public bool AnyVisibleDialog => TopDialog != null;

        public Canvas Canvas => GetComponent<Canvas>() ?? gameObject.AddComponent<Canvas>();

        /// <summary>
        /// The shared background behind pop-ups, made from its prefab on first use.
        /// </summary>
        public CanvasGroupFader PopUpBackgroundInstance
        {
            get
            {
                if (_popUpBackgroundInstance == null)
                {
                    _popUpBackgroundInstance = Instantiate(Resources.Load<CanvasGroupFader>(nameof(CanvasGroupFader)), Canvas.transform);
                }
                return _popUpBackgroundInstance;
            }
        }

        public T Show<T>(string prefab) where T : MonoBehaviour
        {
            return Show<T>(prefab, GuiScreenType.Screen, true);
        }

        public T Show<T>(GuiScreenType type = GuiScreenType.Screen, bool addToHistory = true) where T : MonoBehaviour
        {
            return Show<T>(typeof(T).Name, type, addToHistory);
        }

        /// <summary>
        /// A hidden screen of the type is shown again rather than made anew. A new screen hides the
        /// one on top of it until it closes.
        /// </summary>
        private T Show<T>(string prefab, GuiScreenType type, bool addToHistory) where T : MonoBehaviour
        {
            _entries.RemoveAll(e => e.Component == null);
            // An open T is shown again where it stands, whatever type it is asked for as.
            var entry = _entries.Find(e => e.Component is T);
            type = entry == null ? type : entry.Type;
            var old = type == GuiScreenType.Screen ? TopScreen : null;
            if (entry == null)
            {
                var screen = Instantiate(Resources.Load<GameObject>(prefab), Canvas.transform);
                screen.name = typeof(T).Name;
                entry = new Entry { Component = screen.GetComponent<T>(), Type = type };
            }
            _entries.Remove(entry);
            _entries.Add(entry);
            entry.AddToHistory = addToHistory;
            if (old != null && old != entry.Component)
            {
                old.gameObject.SetActive(false);
            }
            entry.Component.gameObject.SetActive(true);
            OnScreenEvent(entry.Component.gameObject, ScreenEvent.DidShow);
            (entry.Component as IScreen)?.OnScreenEvent(ScreenEvent.DidShow);
            OnScreenEvent(entry.Component.gameObject, ScreenEvent.OpenFinish);
            if (type == GuiScreenType.Screen && old != entry.Component)
            {
                OnChangeScreen(old, entry.Component);
            }
            return (T)entry.Component;
        }

        public T Get<T>() where T : MonoBehaviour
        {
            var entry = _entries.Find(e => e.Component is T);
            return entry == null ? null : (T)entry.Component;
        }

        /// <summary>
        /// Closing the top screen shows the one under it again.
        /// </summary>
        public void Close(GameObject screen)
        {
            var entry = _entries.Find(e => e.Component != null && e.Component.gameObject == screen);
            var wasTop = entry != null && entry.Type == GuiScreenType.Screen && entry.Component == TopScreen;
            OnScreenEvent(screen, ScreenEvent.WillClose);
            OnScreenEvent(screen, ScreenEvent.Closing);
            _entries.Remove(entry);
            if (wasTop)
            {
                var under = _entries.FindLast(e => e.Type == GuiScreenType.Screen);
                if (under != null)
                {
                    under.Component.gameObject.SetActive(true);
                }
                OnChangeScreen(entry.Component, under == null ? null : under.Component);
            }
            foreach (var closing in screen.GetComponents<IScreen>())
            {
                closing.OnScreenEvent(ScreenEvent.DidClose);
            }
            Destroy(screen);
            OnScreenEvent(screen, ScreenEvent.DidClose);
        }

        /// <summary>
        /// Closes the open screen of type T, if there is one.
        /// </summary>
        public void Close<T>() where T : MonoBehaviour
        {
            var entry = _entries.Find(e => e.Component != null && e.Component is T);
            if (entry != null)
            {
                Close(entry.Component.gameObject);
            }
        }

        /// <summary>
        /// Hides the open screens of type T; they stay open and show again with Show.
        /// </summary>
        public void Hide<T>(bool addToHistory = true) where T : MonoBehaviour
        {
            foreach (var entry in _entries.FindAll(e => e.Component is T))
            {
                entry.Component.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The name of the screen under the top one, or an empty string.
        /// </summary>
        public string GetPreviousScreen()
        {
            var screens = _entries.FindAll(e => e.Type == GuiScreenType.Screen);
            return screens.Count > 1 ? screens[screens.Count - 2].Component.name : "";
        }

        /// <summary>
        /// Closes the top screen if it was opened into the history.
        /// </summary>
        public void GoBack()
        {
            var top = _entries.FindLast(e => e.Type == GuiScreenType.Screen);
            if (top != null && top.AddToHistory)
            {
                Close(top.Component.gameObject);
            }
        }

        private MonoBehaviour Top(GuiScreenType type)
        {
            var entry = _entries.FindLast(e => e.Type == type && e.Component != null && e.Component.gameObject.activeSelf);
            return entry == null ? null : entry.Component;
        }
    }
}
