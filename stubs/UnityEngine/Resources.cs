// Stand-in for UnityEngine (Unity engine core): Resources (assets from the Resources folder beside the build, or registered in code)
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Stand-in: the folder assets are read from (default: "Resources" beside the build).</summary>
        public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Stand-in: registers an in-code asset under a path; it wins over files. A GameObject becomes a
        /// prefab asset (taken out of the scene, gets no lifecycle messages).</summary>
        public static void Register(string path, Object asset)
        {
            // Nothing like Register exists in Unity. Here a registered GameObject is turned into
            // an asset together with all of its children.
            if (asset is GameObject go) MakeAsset(go);
            lock (registered) registered[path] = asset;
        }

        static void MakeAsset(GameObject go)
        {
            if (go.transform.parent == null) EngineLoop.roots.Remove(go);
            go.eAsset = true;
            foreach (var ch in go.transform.eChildren) MakeAsset(ch.gameObject);
        }

        internal static void Clear()
        {
            lock (registered) { registered.Clear(); loaded.Clear(); }
            Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            path = path.Replace('\\', '/');
            lock (registered)
            {
                if (registered.TryGetValue(path, out var a) && type.IsInstanceOfType(a)) return a;
                var key = type.FullName + ":" + path;
                if (loaded.TryGetValue(key, out var cached)) return cached;
                var found = FromFile(path, type);
                if (found != null) loaded[key] = found;
                return found;
            }
        }

        static Object FromFile(string path, Type type)
        {
            var dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            var name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            string file = null;
            foreach (var f in Directory.GetFiles(dir, name + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")) { file = f; break; }
            if (file == null) return null;
            // Only the file name goes to EngineLoop.Prefab, so the folder part of the path does
            // not choose the prefab here. In Unity the full path selects the asset.
            if (file.EndsWith(".prefab"))
                return type.IsAssignableFrom(typeof(GameObject)) ? EngineLoop.Prefab(name) : null;
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                var bytes = File.ReadAllBytes(file);
                return new TextAsset(File.ReadAllText(file)) { bytes = bytes, name = name };
            }
            // A ScriptableObject is filled from the file's JSON text with Json.NET here, whereas
            // Unity loads ScriptableObjects from assets serialized by the editor.
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                var so = ScriptableObject.CreateInstance(type);
                JsonConvert.PopulateObject(File.ReadAllText(file), so, UnityContractResolver.Settings);
                so.name = name;
                return so;
            }
            return null;
        }
    }
}
