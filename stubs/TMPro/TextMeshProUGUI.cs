// Stand-in for the text package's TMP_Text and TextMeshProUGUI.
using UnityEngine.UI;

namespace TMPro
{
    [System.Flags]
    public enum FontStyles
    {
        Normal = 0,
        /// <summary>
        /// Only Normal and Bold exist here; TextMesh Pro's FontStyles has Italic, Underline and
        /// more.
        /// </summary>
        Bold = 1
    }

    public class TMP_Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public FontStyles fontStyle { get; set; }
        public UnityEngine.Material fontSharedMaterial { get; set; }

        // The colour's alpha.
        public float alpha
        {
            get { return color.a; }
            set { color = new UnityEngine.Color(color.r, color.g, color.b, value); }
        }

        public void SetText(System.Text.StringBuilder text)
        {
            this.text = text.ToString();
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
