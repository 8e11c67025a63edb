/*
 * A Unity component declaring only ThrottleStyle, an enum with no members.
 */
using UnityEngine;

public class UIPlayerControlsPreset : MonoBehaviour
{
    public enum ThrottleStyle
    {
    }
}
