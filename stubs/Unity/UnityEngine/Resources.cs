// Stands in for UnityEngine.Resources: loads assets from the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityStub;

namespace UnityEngine
{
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
            // A prefab loads as a bare GameObject outside the scene, with no saved components or
            // children, unlike Unity, which loads the prefab's contents.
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
}
