using System;
using UnityEngine;

namespace DraviBex.ServerClientUtils
{
    /// <summary>
    /// The time the game agrees on with its server; with no server answer it is the device's UTC
    /// time.
    /// </summary>
    public class SharedTime : MonoBehaviour
    {
        public DateTime Now => DateTime.UtcNow;
    }
}
