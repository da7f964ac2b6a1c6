// Stand-ins for Unity's asset types: blank placeholders (no art or sound here), with the few values the game reads.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.FillDefaults(so);
            return so;
        }
    }
    public class Texture : Object { public virtual int width { get; set; } = 1; public virtual int height { get; set; } = 1; }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// True for any non-empty bytes with the size unchanged; Unity decodes the image, resizes
        /// the texture and returns false on bad data.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; set; } = new Texture2D();
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }
    public class Material : Object { }
    public class Mesh : Object { }
    public class Font : Object { }
}
