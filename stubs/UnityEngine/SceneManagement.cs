// Stand-in for UnityEngine.SceneManagement: SceneManager, Scene, LoadSceneMode (scenes are builders the host registers)
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded => name != null;
        public bool IsValid() => name != null;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Queue<string> pending = new Queue<string>();
        static Scene active;

        // The real type is UnityAction<Scene, LoadSceneMode>; method groups convert to either.
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Stand-in: a scene is code that builds its objects (Awake/OnEnable run after it returns).
        /// Build indexes follow the registration order.</summary>
        public static void RegisterScene(string name, Action build) { lock (scenes) scenes.Add((name, build)); }

        /// <summary>As in Unity, the load happens at the start of the next frame (EngineLoop.Frame); any thread may ask.</summary>
        public static void LoadScene(string sceneName) { lock (pending) pending.Enqueue(sceneName); }
        public static void LoadScene(int sceneBuildIndex)
        {
            lock (scenes) if (sceneBuildIndex >= 0 && sceneBuildIndex < scenes.Count) { LoadScene(scenes[sceneBuildIndex].name); return; }
            Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
        }

        public static Scene GetActiveScene() => active;

        internal static void Clear()
        {
            lock (scenes) scenes.Clear();
            lock (pending) pending.Clear();
            active = default;
        }

        internal static void LoadPending()
        {
            while (true)
            {
                string name;
                lock (pending) { if (pending.Count == 0) return; name = pending.Dequeue(); }
                int index;
                Action build;
                lock (scenes) { index = scenes.FindIndex(s => s.name == name); build = index >= 0 ? scenes[index].build : null; }
                if (build == null) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered"); continue; }
                foreach (var root in EngineLoop.Roots) if (!root.eKeep) EngineLoop.DestroyNow(root);
                active = new Scene { name = name, buildIndex = index };
                EngineLoop.Load(build);
                try { sceneLoaded?.Invoke(active, LoadSceneMode.Single); } catch (Exception e) { EngineLoop.Report(e); }
            }
        }
    }
}
