/*
 * Two serializable settings types: a fog color with start and end values, and a material keyed by
 * a string ID.
 */
using System;
using Coffee.UIExtensions;
using UnityEngine;

namespace Submarines
{
    [Serializable]
    class FogSettings
    {
        public Color _color;
        public float _start;
        public float _end; 
    }

    [Serializable]
    class BoxMaterials
    {
        public string ID;
        public Material BoxMaterial;
    }
}
