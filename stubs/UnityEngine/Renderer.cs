// Stand-in for the engine's renderers: Renderer and ParticleSystemRenderer hold their material and mesh, nothing drawn.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _sharedMaterial;
        // A copy of an instanced renderer shares the material until it asks for its own.
        [NonSerialized]
        private bool _instanced;

        // The renderer's own instance of its material, made on first use as the engine does.
        public Material material
        {
            get
            {
                if (!_instanced)
                {
                    Material source = _sharedMaterial;
                    _sharedMaterial = source == null ? new Material((Material)null) { name = "Default-Material (Instance)" } : new Material(source) { name = source.name + " (Instance)" };
                    _instanced = true;
                }
                return _sharedMaterial;
            }
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public Mesh mesh { get; set; }
    }
}
