using System.Collections.Generic;
using UnityEngine.Events;

namespace Ultimate_Survival.Scripts.By_Namespace.UltimateSurvival.Event
{
    /// <summary>
    /// String-keyed event bus of the tutorial. A listener may start or stop listening while an event is
    /// being triggered: the trigger calls the listeners registered when it began.
    /// </summary>
    public static class EventManager
    {
        private static readonly Dictionary<string, List<UnityAction>> _listeners = new Dictionary<string, List<UnityAction>>();

        public static void StartListening(string eventName, UnityAction listener)
        {
            if (!_listeners.TryGetValue(eventName, out var list))
            {
                _listeners[eventName] = list = new List<UnityAction>();
            }
            list.Add(listener);
        }

        public static void StopListening(string eventName, UnityAction listener)
        {
            if (_listeners.TryGetValue(eventName, out var list))
            {
                list.Remove(listener);
            }
        }

        public static void TriggerEvent(string eventName)
        {
            if (_listeners.TryGetValue(eventName, out var list))
            {
                foreach (var listener in list.ToArray())
                {
                    listener();
                }
            }
        }
    }
}
