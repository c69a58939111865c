using UnityEngine;

namespace Velnotia.Core.Utils
{
    public static class CoreUtils
    {
        /// <summary>
        /// Keeps the object across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(GameObject go)
        {
            Object.DontDestroyOnLoad(go);
        }
    }
}
