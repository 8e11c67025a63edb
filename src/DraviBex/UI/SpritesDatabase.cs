using System.Collections.Generic;
using UnityEngine;

namespace DraviBex.UI
{
    public class SpritesDatabase : MonoBehaviour
    {
        [SerializeField]
        private List<Sprite> _sprites = new List<Sprite>();

        /// <summary>
        /// The sprite of that name, or null where the database has none.
        /// </summary>
        public Sprite GetSprite(string spriteName)
        {
            return _sprites.Find(s => s != null && s.name == spriteName);
        }
    }
}
