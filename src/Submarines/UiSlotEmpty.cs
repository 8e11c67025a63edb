/*
 * Shows a grid placeholder cell that can display the player level needed to unlock it. The lock
 * icon and text are optional and only touched when assigned.
 */
using S;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityDI;
using DraviBex.SharedLogicClient;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogic;
using DraviBex.UI;
using DraviBex;

namespace Submarines
{
    public partial class UiSlotEmpty : MonoBehaviour
    {
        [SerializeField]
        private Image _lvlLock;
        [SerializeField]
        private TextMeshProUGUI _lvlLockText;

        public void SetView(int lvlLock)
        {
            // A level of 0 or below hides the lock icon and leaves the text as it was.
            if (lvlLock > 0)
            {
                if (_lvlLock != null)
                    _lvlLock.gameObject.SetActiveFast(true);
                if(_lvlLockText != null)
                    _lvlLockText.text = lvlLock.ToString();
            }
            else
            {
                if (_lvlLock != null)
                    _lvlLock.gameObject.SetActiveFast(false);
            }
        }
    }
}
