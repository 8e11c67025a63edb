// Stand-in for the engine's Material: named float and texture properties kept as set, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, float> _floats = new Dictionary<string, float>();
        private Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        private Material()
        {
        }

        // A copy of the source's properties under its name.
        public Material(Material source)
        {
            if (source != null)
            {
                name = source.name;
                _floats = new Dictionary<string, float>(source._floats);
                _textures = new Dictionary<string, Texture>(source._textures);
            }
        }

        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return _floats.TryGetValue(name, out float value) ? value : 0f;
        }

        public void SetTexture(string name, Texture value)
        {
            _textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            return _textures.TryGetValue(name, out Texture value) ? value : null;
        }
    }
}
