using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// The observer overlay's panel about the last death.
    /// </summary>
    public class UIDeathInfoDisplay : MonoBehaviour
    {
    }
}
