// Stand-in for Unity's Resources and TextAsset: data files from the Resources folder beside the program, prefabs the host
// registered, else a blank placeholder named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        /// <summary>The folder the data files are read from.</summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The host registers a prefab (or other asset) under its Resources path.</summary>
        public static void Register(string path, Object asset) => registered[path] = asset;

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (registered.TryGetValue(path, out var asset) && type.IsInstanceOfType(asset)) return asset;
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                var dir = Path.GetDirectoryName(Path.Combine(Folder, path));
                var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file != null) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                if (type == typeof(TextAsset)) return null;
            }
            if (type == typeof(Object) || type == typeof(GameObject))
                return registered[path] = EngineHost.BuildAsset(() => new GameObject(Path.GetFileName(path)));
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var blank = (Object)Activator.CreateInstance(type);
            blank.name = Path.GetFileName(path);
            return blank;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }
}
