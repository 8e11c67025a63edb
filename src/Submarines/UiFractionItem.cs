/*
 * Holds a flag image and an icon image and sets their sprites on request, doing nothing for either
 * image that is not assigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiFractionItem : MonoBehaviour
    {
        [SerializeField]
        private Image _imageFlag;
        [SerializeField]
        private Image _imageIcon;

        public void SetFlagImage(Sprite flag)
        {
            if (_imageFlag != null)
            {
                _imageFlag.sprite = flag;
            }
        }

        public void SetIconImage(Sprite icon)
        {
            if (_imageIcon != null)
            {
                _imageIcon.sprite = icon;
            }
        }
    }
}
