// Stand-in for UnityEngine.PlayerPrefs: typed preferences kept in ./PlayerPrefs.json in the working directory.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Preferences live in three typed maps read lazily from the file; each Set, DeleteKey and
    /// DeleteAll rewrites the whole file at once, unlike Unity, which keeps changes in memory until
    /// Save or the application quits.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";

        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store s_Store;
        static string s_Directory;

        /// <summary>The preferences of the current working directory, read again whenever it changes.</summary>
        static Store Current
        {
            get
            {
                string dir = Directory.GetCurrentDirectory();
                if (s_Store == null || s_Directory != dir)
                {
                    s_Directory = dir;
                    string path = Path.Combine(dir, FileName);
                    s_Store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
                }
                return s_Store;
            }
        }

        /// <summary>Forgets what is in memory so the next access reads the file again (stand-in only).</summary>
        public static void Reload() { s_Store = null; s_Directory = null; }

        public static int GetInt(string key, int defaultValue = 0) => Current.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Current.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Current.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static bool HasKey(string key) => Current.ints.ContainsKey(key) || Current.floats.ContainsKey(key) || Current.strings.ContainsKey(key);

        public static void SetInt(string key, int value) { Remove(key); Current.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); Current.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); Current.strings[key] = value ?? ""; Save(); }
        public static void DeleteKey(string key) { Remove(key); Save(); }
        public static void DeleteAll() { s_Store = new Store(); s_Directory = Directory.GetCurrentDirectory(); Save(); }

        static void Remove(string key) { Current.ints.Remove(key); Current.floats.Remove(key); Current.strings.Remove(key); }

        public static void Save() => File.WriteAllText(Path.Combine(s_Directory ?? Directory.GetCurrentDirectory(), FileName), JsonConvert.SerializeObject(Current, Formatting.Indented));
    }
}
