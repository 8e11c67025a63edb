using UnityEngine;

namespace DraviBex.Utils
{
    public static class TagRegistry
    {
        public static T GetObjectByTag<T>(string tag) where T : Component
        {
            var found = GameObject.FindWithTag(tag);
            return found != null ? found.GetComponent<T>() : null;
        }
    }
}
