using UnityEngine;

namespace Submarines
{
    public class UIPlayerShipHud : MonoBehaviour
    {
        /// <summary>
        /// The icon is the HUD's child named after the status.
        /// </summary>
        public void SetStatusIconActive(PlayerStatusController.StatusType statusType, bool isActive)
        {
            var icon = transform.Find(statusType.ToString());
            if (icon != null)
            {
                icon.gameObject.SetActive(isActive);
            }
        }
    }
}
