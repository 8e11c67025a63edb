using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// Holds the capture points as its children; they take part only while switched on.
    /// </summary>
    public class CapturePointsController : MonoBehaviour
    {
        public void SetActive(bool active)
        {
            foreach (Transform point in transform)
            {
                point.gameObject.SetActive(active);
            }
        }
    }
}
