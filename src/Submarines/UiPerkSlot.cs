/*
 * Renders one perk slot marker, made of a level number, a label and an image, coloured as either
 * active or inactive. SetView picks the colour set and then always re-enables all three elements,
 * so a caller that wants them hidden must call SetUseView(false) after SetView. Each element is
 * optional and is skipped when it is unassigned.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DraviBex.SharedLogic.Modules;

namespace Submarines
{
    public partial class UiPerkSlot : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _levelValue;
        [SerializeField]
        private TextMeshProUGUI _levelLabel;
        [SerializeField]
        private Image _levelImage;
        [SerializeField]
        private Color _colorActiveImage;
        [SerializeField]
        private Color _colorActiveText;
        [SerializeField]
        private Color _colorDisactiveImage;
        [SerializeField]
        private Color _colorDisactiveLabel;
        [SerializeField]
        private Color _colorDisactiveValue;

        public void SetLevelValueText(int lvlPerk)
        {
            // Unity object truthiness: false when the text field is unassigned or destroyed.
            if (_levelValue)
            {
                _levelValue.text = lvlPerk.ToString();
            }
        }

        public void SetView(bool active)
        {
            // In the active state the label and the value share one text colour; the inactive
            // state has separate label and value colours.
            Color iconColor = _colorActiveImage;
            Color labelColor = _colorActiveText;
            Color valueColor = _colorActiveText;
            if (active == false)
            {
                iconColor = _colorDisactiveImage;
                labelColor = _colorDisactiveLabel;
                valueColor = _colorDisactiveValue;
            }

            SetColorText(_levelValue, valueColor);
            SetColorText(_levelLabel, labelColor);
            SetColorImage(_levelImage, iconColor);
            // Turns every element back on, whatever the value of active.
            SetUseView(true);
        }

        private void SetColorText(TextMeshProUGUI text, Color color)
        {
            if (text != null)
            {
                text.color = color;
            }
        }

        private void SetColorImage(Image image, Color color)
        {
            if (image != null)
            {
                image.color = color;
            }
        }

        public void SetUseView(bool isUse)
        {
            if (_levelImage != null)
            {
                _levelImage.enabled = isUse;
            }

            if (_levelLabel != null)
            {
                _levelLabel.enabled = isUse;
            }

            if (_levelValue != null)
            {
                _levelValue.enabled = isUse;
            }
        }
    }
}
