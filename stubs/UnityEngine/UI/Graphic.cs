// Stand-in for the engine's UI graphics: Graphic, Image and Text.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        // The material set on the graphic; null where none is (the engine would give its default).
        public Material material { get; set; }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        // No fonts here: every character is taken as half the font size wide.
        public float preferredWidth
        {
            get { return text.Length * fontSize / 2f; }
        }
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; }
        public int resizeTextMaxSize { get; set; }
    }
}
