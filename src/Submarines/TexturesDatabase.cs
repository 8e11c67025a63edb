/*
 * Maps string ids to textures in an asset edited through Odin's serialized inspector; unknown ids
 * return null.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Submarines
{
    [CreateAssetMenu(fileName = "TexturesDatabase", menuName = "LordaraCrew/Database/TexturesDatabase")]
    public class TexturesDatabase : SerializedScriptableObject
    {
        /// <summary>
        /// Unity cannot serialize a Dictionary on its own; the Odin base class is what stores it.
        /// </summary>
        [SerializeField] Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public Texture GetTextureByID(string id)
        {
            // A null id makes TryGetValue throw ArgumentNullException.
            if (_textures.TryGetValue(id, out Texture resultTexture))
            {
                return resultTexture;
            }

            return null;
        }
    }
}
