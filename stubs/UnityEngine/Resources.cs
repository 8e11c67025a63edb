// Stand-in for the engine's Resources: blank prefabs and assets named after their type or of the asked type, completed by JSON, and text files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
        private static readonly HashSet<string> _making = new HashSet<string>();

        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            // A path that names no type gives an asset of the asked scriptable object type.
            Type asked = typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) && Blank.TypeNamed(Path.GetFileName(path)) == null ? Blank.Resolve(systemTypeInstance) : null;
            string key = asked == null ? path : path + ":" + asked.Name;
            if (!_loaded.TryGetValue(key, out Object asset))
            {
                // A prefab that names itself through its fields' prefabs gets null there.
                if (!_making.Add(path))
                {
                    Debug.LogWarning("The prefab " + path + " holds itself");
                    return null;
                }
                try
                {
                    asset = Make(path, asked);
                }
                finally
                {
                    _making.Remove(path);
                }
                _loaded[key] = asset;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return go.GetComponent(systemTypeInstance);
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        internal static void Reset()
        {
            _loaded.Clear();
            _making.Clear();
        }

        private static Object Make(string path, Type asked)
        {
            string file = Path.Combine(Root, path);
            Type type = asked ?? Blank.TypeNamed(Path.GetFileName(path));
            if (type != null)
            {
                string json = file + ".json";
                return Blank.Make(type, File.Exists(json) ? JObject.Parse(File.ReadAllText(json)) : null);
            }
            string dir = Path.GetDirectoryName(file);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string found = File.Exists(file) ? file : Directory.GetFiles(dir, Path.GetFileName(file) + ".*").OrderBy(f => f).FirstOrDefault();
            return found == null ? null : new TextAsset(File.ReadAllBytes(found)) { name = Path.GetFileName(path) };
        }
    }
}
