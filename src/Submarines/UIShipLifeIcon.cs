using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    /// <summary>
    /// One of the local ship's lives on the observer overlay.
    /// </summary>
    public class UIShipLifeIcon : MonoBehaviour
    {
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private Animator _animator;

        public bool IsDamaged { get; private set; }

        /// <summary>
        /// A life the ship never had is hidden; enabling shows it whole again.
        /// </summary>
        public void Enable(bool active)
        {
            gameObject.SetActive(active);
            if (active)
            {
                IsDamaged = false;
                if (_animator != null)
                {
                    _animator.SetBool("Damaged", false);
                }
            }
        }

        public void ShowDamagedAnimation()
        {
            IsDamaged = true;
            if (_animator != null)
            {
                _animator.SetBool("Damaged", true);
            }
        }
    }
}
