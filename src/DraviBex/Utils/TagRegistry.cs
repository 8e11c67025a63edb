using UnityEngine;

namespace DraviBex.Utils
{
    public static class TagRegistry
    {
        /// <summary>
        /// The active object with that tag, or null.
        /// </summary>
        public static GameObject GetObjectByTag(string tag)
        {
            return GameObject.FindWithTag(tag);
        }

        public static T GetObjectByTag<T>(string tag) where T : Component
        {
            var found = GameObject.FindWithTag(tag);
            return found != null ? found.GetComponent<T>() : null;
        }
    }
}
