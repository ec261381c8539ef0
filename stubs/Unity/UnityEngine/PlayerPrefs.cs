// Stands in for UnityEngine.PlayerPrefs.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // Values keep their type per key, as Unity's do. The store is memory, or a text file written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> store = new Dictionary<string, object>();
        static string file;

        public static void UseMemory()
        {
            store = new Dictionary<string, object>();
            file = null;
        }

        // One line a key: type letter, key and value, tab-separated and escaped.
        public static void UseFile(string path)
        {
            UseMemory();
            file = path;
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split('\t');
                string value = Unescape(f[2]);
                store[Unescape(f[1])] = f[0] == "i" ? int.Parse(value) : f[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : value;
            }
        }

        public static void Save()
        {
            if (file == null)
                return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> p in store)
            {
                string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
                string value = p.Value is float v ? v.ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString();
                sb.Append(type).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(file, sb.ToString());
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && ++i < s.Length)
                    c = s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i] == 't' ? '\t' : s[i];
                sb.Append(c);
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            store[key] = value;
            Save();
        }

        static T Get<T>(string key, T defaultValue) => store.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => store.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            store.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            store.Clear();
            Save();
        }
    }
}
