using UnityEngine;

namespace DraviBex.Chests
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Puts the child under the parent, keeping its local position, rotation and scale.
        /// </summary>
        public static void AddChild(this Transform parent, Transform child)
        {
            child.SetParent(parent, false);
        }
    }
}
