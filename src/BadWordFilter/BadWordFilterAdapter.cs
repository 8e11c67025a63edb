using UnityEngine;

namespace BadWordFilter
{
    public class BadWordFilterAdapter : MonoBehaviour, IBadWordFilter
    {
    }
}
