/*
 * Component with no members; placing it on an object does nothing.
 */
using UnityEngine;

namespace DraviBex.Log.Sources.log4net
{
    public class ConfigureLogBehaviour : MonoBehaviour
    {
    }
}
