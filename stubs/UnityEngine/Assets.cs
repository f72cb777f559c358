// Stand-ins for Unity's asset types: TextAsset, Texture/Texture2D, Sprite, Material (state only, nothing drawn).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] _bytes;
        internal TextAsset(byte[] bytes, string name) { _bytes = bytes; this.name = name; }
        public string text
        {
            get
            {
                int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
            }
        }
        public byte[] bytes { get { return _bytes; } }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        /// <summary>
        /// Rect, pivot and pixelsPerUnit are ignored here; Unity builds the sprite's geometry from
        /// them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { name = texture != null ? texture.name : "" };
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
    }
}
