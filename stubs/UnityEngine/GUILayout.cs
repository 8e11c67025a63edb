// Stand-in for the engine's immediate-mode GUILayout: nothing is drawn, no control is ever clicked.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            return value;
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return false;
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            return value;
        }

        public static GUILayoutOption MaxWidth(float maxWidth)
        {
            return new GUILayoutOption();
        }
    }
}
