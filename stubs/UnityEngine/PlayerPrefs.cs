// Stand-in for the engine's PlayerPrefs: a JSON file in the persistent data folder.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, object>();
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object v) && v is long n ? (int)n : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out object v) && v is double d ? (float)d : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, (long)value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, (double)value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            // Removal is written to the file at once, like every change here. Unity writes only on
            // Save or when the application quits.
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }

        // Every change is written at once.
        private static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        internal static void Reset()
        {
            _values = null;
        }
    }
}
