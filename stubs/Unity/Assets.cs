// Stands in for Unity's assets and stores: Resources, TextAsset, Sprite, AudioClip, AudioSource, Camera, PlayerPrefs, SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityStub;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;

        public override string ToString() => text;
    }

    // A blank placeholder: the picture is never decoded.
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double playedAt = double.MinValue;

        public bool isPlaying => clip != null && Engine.time < playedAt + clip.length;

        public void Play() => playedAt = Engine.time;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AsyncOperation
    {
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Host.ResourcesPath, Path.GetDirectoryName(path));
            if (!Directory.Exists(dir))
                return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                Object asset = Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path) ? Asset(file) : null;
                if (systemTypeInstance.IsInstanceOfType(asset))
                    return asset;
            }
            return null;
        }

        // The folder's assets of that type, sorted by file name.
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Host.ResourcesPath, path);
            if (!Directory.Exists(dir))
                return new Object[0];
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            List<Object> assets = new List<Object>();
            foreach (string file in files)
            {
                Object asset = Asset(file);
                if (systemTypeInstance.IsInstanceOfType(asset))
                    assets.Add(asset);
            }
            return assets.ToArray();
        }

        static Object Asset(string file)
        {
            if (cache.TryGetValue(file, out Object asset))
                return asset;
            string ext = Path.GetExtension(file);
            if (Path.GetRelativePath(Host.ResourcesPath, file).Replace('\\', '/').StartsWith("Prefab/"))
                asset = new GameObject(Path.GetFileNameWithoutExtension(file), false);
            else if (ext == ".txt")
                asset = new TextAsset { text = File.ReadAllText(file) };
            else if (ext == ".png")
                asset = new Sprite();
            else if (ext == ".wav")
                asset = new AudioClip { length = WavLength(File.ReadAllBytes(file)) };
            if (asset != null)
                asset.name = Path.GetFileNameWithoutExtension(file);
            return cache[file] = asset;
        }

        // Seconds = data chunk size / byte rate of the fmt chunk.
        static float WavLength(byte[] wav)
        {
            int byteRate = 0;
            for (int pos = 12; pos + 8 <= wav.Length;)
            {
                string id = Encoding.ASCII.GetString(wav, pos, 4);
                int size = BitConverter.ToInt32(wav, pos + 4);
                if (id == "fmt ")
                    byteRate = BitConverter.ToInt32(wav, pos + 16);
                else if (id == "data")
                    return (float)size / byteRate;
                pos += 8 + size + (size & 1);
            }
            return 0;
        }
    }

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

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host lays the scene again at the end of the frame.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
            return new AsyncOperation();
        }
    }
}
