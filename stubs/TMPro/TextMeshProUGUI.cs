// Stand-in for the text package's TMP_Text and TextMeshProUGUI.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
