using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiUpgradeItem : MonoBehaviour
    {
        public void Select(Color color)
        {
            if (_lineImage != null)
            {
                _lineImage.color = color;
            }
            if (_levelImage != null)
            {
                _levelImage.color = color;
            }
        }

        public void SetLevel(int level)
        {
            if (_levelText != null)
            {
                _levelText.text = level.ToString();
            }
        }
    }
}
