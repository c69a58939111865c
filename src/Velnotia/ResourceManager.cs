/*
 * Wraps Resources.Load with folder prefixes, error logging on a miss and optional caching by path.
 * A failed lookup logs the path and returns null, so callers must handle null results.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Velnotia
{
    public class ResourceManager
    {
        private static UnityLogger.ILog Log = UnityLogger.LogManager.GetLogger("ResourceManager");

        /// <summary>
        /// Prefix used only by LoadScriptableObject.
        /// </summary>
        private readonly string ScriptablesFolder = "Scriptables";

        private const string PrefabFolder = "Prefabs";

        /// <summary>
        /// Keyed by the exact path given to Load. Only successful loads with cache set are added,
        /// so failed paths are retried on the next call, and entries are never removed.
        /// </summary>
        private Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        /// <summary>
        /// Loads from the Scriptables folder under Resources; a missing asset is logged and null is
        /// returned.
        /// </summary>
        public T LoadScriptableObject<T>(string resourceName) where T: Object
        {
            var asset = Resources.Load<T>(ConcatPath(ScriptablesFolder, resourceName));
            if (asset == null)
            {
                Log.ErrF("Scriptable object not found: {0}", resourceName);
            }
            return asset;
        }

        public string LoadTextAsset(string path)
        {
            var textAsset = Resources.Load<TextAsset>(path);
            if (textAsset == null)
            {
                Log.ErrF("Text asset not found: {0}", path);
                return null;
            }
            return textAsset.text;
        }

        public T Load<T>(string path, bool cache = false) where T : Object
        {
            // A call with cache false neither reads nor fills the cache. A cached path must be
            // requested with a type the stored object can be cast to.
            if (cache && _cache.ContainsKey(path))
            {
                return (T) _cache[path];
            }

            var asset = Resources.Load<T>(path);
            if (asset == null)
            {
                Log.ErrF("Failed to load resousrce {0}", path);
                return null;
            }

            if (cache)
            {
                _cache[path] = asset;
            }

            return asset;
        }

        /// <summary>
        /// The cache key is the prefixed path, so "Player" is stored as "Prefabs/Player".
        /// </summary>
        public T LoadPrefab<T>(string path, bool cache = false) where T : Object
        {
            return Load<T>(ConcatPath(PrefabFolder, path), cache);
        }

        /// <summary>
        /// Joins the parts with a forward slash, the separator Resources paths use.
        /// </summary>
        private string ConcatPath(string a, string b)
        {
            return $"{a}/{b}";
        }

    }
}
