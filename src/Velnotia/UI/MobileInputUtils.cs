using System.Collections.Generic;
using UnityEngine;

namespace Velnotia.UI
{
    /// <summary>
    /// Virtual key state fed by the touch buttons: a key added as down stays held until removed;
    /// a key-up is a one-shot release, used up by the reader that sees it (GetKeyUp).
    /// </summary>
    public static class MobileInputUtils
    {
        private static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Up = new HashSet<KeyCode>();

        public static void AddDown(KeyCode key)
        {
            Down.Add(key);
        }

        public static void RemoveDown(KeyCode key)
        {
            Down.Remove(key);
        }

        public static void AddUp(KeyCode key)
        {
            Up.Add(key);
        }

        /// <summary>True once for each release of the key.</summary>
        public static bool GetKeyUp(KeyCode key)
        {
            return Up.Remove(key);
        }
    }
}
