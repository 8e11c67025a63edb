/*
 * Declares an empty MonoBehaviour; everything it does comes from Unity's base class.
 */
using UnityEngine;

namespace DraviBex.Utils
{
    public class UpdateProvider : MonoBehaviour
    {
    }
}
