// Stand-in for the engine's immediate-mode GUILayout: nothing is drawn; Draw lists the controls and clicks one by its label.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        private static List<string> _drawn = new List<string>();
        private static string _click;

        // Draws the controls of onGui and gives each one's label and value; the control labelled click is
        // clicked as it draws (a toggle shows the value it had), null where none bears that label.
        internal static List<string> Draw(Action onGui, string click = null)
        {
            _drawn = new List<string>();
            _click = click;
            onGui();
            var clicked = _click == null;
            _click = null;
            return clicked ? _drawn : null;
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            _drawn.Add(text + ": " + value);
            return Clicked(text) != value;
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            _drawn.Add(text);
            return Clicked(text);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            _drawn.Add(text);
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            _drawn.Add("Slider: " + value);
            return value;
        }

        public static GUILayoutOption MaxWidth(float maxWidth)
        {
            return new GUILayoutOption();
        }

        private static bool Clicked(string text)
        {
            if (_click != text)
            {
                return false;
            }
            _click = null;
            return true;
        }
    }
}
