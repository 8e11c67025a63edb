// Stand-in for the text package's TMP_Text and TextMeshProUGUI.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        public string text { get; set; } = "";

        public void SetText(System.Text.StringBuilder text)
        {
            this.text = text.ToString();
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
