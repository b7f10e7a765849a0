// Stand-in of the Unity engine: Resources (text files under <dataPath>/Resources, prefabs the host registers) and TextAsset (plain stand-in, not Unity's code).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public string text => new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF');
        public override string ToString() => text;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            var prefab = Prefab(path);
            if (prefab != null)
            {
                if (systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
                if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return prefab.GetComponent(systemTypeInstance);
            }
            // Files load only as TextAsset, whatever their extension, so asking for another type,
            // such as Texture2D for an image, gives null here where Unity would load it.
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            var file = FindFile(path);
            // Each call builds a new TextAsset, while Unity hands back the one asset already
            // loaded for that path.
            return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
        }

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        /// <summary>
        /// Done before it returns, with progress 1; Unity's request completes over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) =>
            new ResourceRequest { asset = Load(path, type), progress = 1f, isDone = true };

        static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out var go)) return go;
            if (!builders.TryGetValue(path, out var build)) return null;
            Engine.AssetMode++;
            try { go = build(); }
            finally { Engine.AssetMode--; }
            return prefabs[path] = go;
        }

        // "Buildings/plants" -> Resources/Buildings/plants.*; "BaseLevel/garden.sav" -> garden.sav.* or garden.sav
        static string FindFile(string path)
        {
            var full = Path.Combine(EngineHost.DataPath, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var leaf = Path.GetFileName(full);
            var files = Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)).ToArray();
            return files.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), leaf, StringComparison.OrdinalIgnoreCase))
                ?? files.FirstOrDefault(f => string.Equals(Path.GetFileName(f), leaf, StringComparison.OrdinalIgnoreCase));
        }
    }
}
