using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    /// <summary>
    /// A play mode on the map screen, picked by its toggle; it is played on its level.
    /// </summary>
    [RequireComponent(typeof(Toggle))]
    public class PlaymodeItem : MonoBehaviour
    {
        /// <summary>
        /// The scene of the battle, also the room's "level".
        /// </summary>
        public string Level;
    }
}
