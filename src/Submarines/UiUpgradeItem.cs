/*
 * One row in the upgrades list: it tints its line and level images with the color UiUpgradesPanel
 * passes in and displays the upgrade level. BlueprintType, set in the inspector, is what the panel
 * uses to query this row's level and availability.
 */
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiUpgradeItem : MonoBehaviour
    {
        [SerializeField]
        private Image _lineImage;
        [SerializeField]
        private Image _levelImage;
        [SerializeField]
        private TextMeshProUGUI _levelText;
        /// <summary>
        /// Read by UiUpgradesPanel to match this row against the selected type.
        /// </summary>
        public S.SubmarineBlueprintType BlueprintType;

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
