/*
 * An empty component for the settings screen, with no fields or behaviour.
 */
using UnityEngine;

namespace Submarines
{
    public class UISettings : MonoBehaviour
    {
    }
}
