using System;
using System.Collections;
using UnityEngine;

namespace DraviBex.Utils
{
    public static class CoroutineUtil
    {
        /// <summary>
        /// Runs the action at the end of the current frame, on the behaviour's coroutines.
        /// </summary>
        public static void WaitForEndFrame(this MonoBehaviour behaviour, Action action)
        {
            behaviour.StartCoroutine(EndOfFrame(action));
        }

        private static IEnumerator EndOfFrame(Action action)
        {
            yield return new WaitForEndOfFrame();
            action();
        }
    }
}
