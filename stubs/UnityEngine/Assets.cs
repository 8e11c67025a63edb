// Stand-in for the engine's art and data assets: plain named objects, no content.
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Empty here; Unity's Texture has width and height.
    /// </summary>
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        private byte[] _bytes;

        public TextAsset(string text)
        {
            _bytes = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF'); }
        }

        public byte[] bytes
        {
            get { return _bytes; }
        }
    }
}
