// Stands in for the Unity engine: UnityEngine.Resources. Files under RootPath (<path>.json/.txt/.bytes) give TextAssets
// and ScriptableObjects; a component or GameObject with no file is a blank placeholder prefab (missing art is blank).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] Extensions = { ".json", ".txt", ".bytes" };
        private static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        private static readonly List<AsyncOperation> pending = new List<AsyncOperation>();

        public static string RootPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            var key = (path, type);
            if (!cache.TryGetValue(key, out Object asset) || !asset)
            {
                asset = cache[key] = LoadUncached(path, type);
            }
            return asset;
        }

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));

        /// <summary>
        /// The load runs when the next PlayerLoop.Step calls RunPending, so the request always
        /// completes on that frame; in Unity, an asynchronous load may stay unfinished over several
        /// frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest();
            request.activate = () => request.loaded = Load(path, type);
            pending.Add(request);
            return request;
        }

        internal static void Enqueue(AsyncOperation op) => pending.Add(op);

        internal static void RunPending()
        {
            AsyncOperation[] now = pending.ToArray();
            pending.Clear();
            foreach (AsyncOperation r in now)
            {
                r.Finish();
            }
        }

        internal static void Reset()
        {
            cache.Clear();
            pending.Clear();
        }

        private static Object LoadUncached(string path, Type type)
        {
            string name = path.Split('/').Last();
            string file = Extensions.Select(e => Find(path + e)).FirstOrDefault(f => f != null);
            Type concrete = Concrete(type, name);
            if (file != null)
            {
                if (type.IsAssignableFrom(typeof(TextAsset)))
                {
                    return new TextAsset(File.ReadAllBytes(file)) { name = name };
                }
                if (typeof(ScriptableObject).IsAssignableFrom(type) && concrete != null)
                {
                    ScriptableObject so = ScriptableObject.CreateSilently(concrete);
                    so.name = name;
                    UnityJson.Populate(File.ReadAllText(file), so);
                    UnityJson.FillDefaults(so);
                    Messages.Send(so, "Awake");
                    Messages.Send(so, "OnEnable");
                    return so;
                }
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) && concrete != null)
            {
                return Placeholders.Prefab(name, concrete ?? type);
            }
            if (file == null && !typeof(ScriptableObject).IsAssignableFrom(type) && !typeof(TextAsset).IsAssignableFrom(type) && type != typeof(Object))
            {
                return Placeholders.Blank(type, name);
            }
            return null;
        }

        // Resource paths are not case-sensitive in the engine.
        private static string Find(string path)
        {
            string current = RootPath;
            foreach (string part in path.Split('/'))
            {
                string exact = Path.Combine(current, part);
                current = File.Exists(exact) || Directory.Exists(exact) ? exact : !Directory.Exists(current) ? null
                    : Directory.EnumerateFileSystemEntries(current).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        /// <summary>
        /// For an abstract type, the asset's class is taken to be the type named by the file name
        /// followed by the type's name; Unity instead returns whatever concrete asset is stored at
        /// the path.
        /// </summary>
        private static Type Concrete(Type type, string name) =>
            !type.IsAbstract ? type : Lifecycle.FindType(name + type.Name, type);

        internal static Object AssetFor(string path, Type type)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type))
            {
                return Load(path, type) ?? (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract ? ScriptableObject.CreateSilently(type) : null);
            }
            return Placeholders.Blank(type, path.Split('/').Last());
        }
    }
}
