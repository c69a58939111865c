using System;

namespace Velnotia
{
    /// <summary>
    /// Null-safe invocation of the delegates the game passes around; a missing subscriber is not an error.
    /// </summary>
    public static class Extensions
    {
        public static void TryInvoke(this Action action)
        {
            if (action != null) action();
        }

        public static void TryInvoke<T>(this Action<T> action, T arg)
        {
            if (action != null) action(arg);
        }

        public static void TryInvoke<T1, T2>(this Action<T1, T2> action, T1 arg1, T2 arg2)
        {
            if (action != null) action(arg1, arg2);
        }
    }
}
