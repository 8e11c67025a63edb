/*
 * A Unity component whose only state is the public SameTeam flag.
 */
using UnityEngine;

public class UIOffscreenIcon : MonoBehaviour
{
    public bool SameTeam;
}
