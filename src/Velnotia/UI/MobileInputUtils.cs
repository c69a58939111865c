using System.Collections.Generic;
using UnityEngine;

namespace Velnotia.UI
{
    /// <summary>
    /// Virtual key state fed by the touch buttons: a key added as down stays held until removed;
    /// a key-up is a one-shot release, reported once. The framework's InputManager reads them.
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

        public static bool GetKey(KeyCode key)
        {
            return Down.Contains(key);
        }

        /// <summary>True once after AddUp: reading it takes the release.</summary>
        public static bool GetKeyUp(KeyCode key)
        {
            return Up.Remove(key);
        }

    }
}
