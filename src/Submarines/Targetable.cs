using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// The part of a ship that others aim at.
    /// </summary>
    public class Targetable : MonoBehaviour
    {
        private PlayerController _player;

        public PlayerController Player
        {
            get
            {
                if (_player == null)
                {
                    _player = GetComponentInParent<PlayerController>();
                }
                return _player;
            }
        }
    }
}
