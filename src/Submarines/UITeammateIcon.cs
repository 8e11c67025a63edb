using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    /// <summary>
    /// A ship's icon in a roster panel: the small tinted icon and the big one behind it.
    /// </summary>
    public class UITeammateIcon : MonoBehaviour
    {
        public Image _Icon;
        public Image _IconBig;
    }
}
