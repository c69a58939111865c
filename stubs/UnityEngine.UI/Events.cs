// Stand-in for UnityEngine.Events (Unity engine): UnityAction, UnityEvent, UnityEvent<T0>; AddPersistentListener plays a scene's inspector-set listener
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Listeners run in the order added; duplicates are kept; Invoke walks a snapshot.</summary>
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> _calls = new List<Delegate>();
        // Listeners a scene file sets in the inspector: they run first, and RemoveAllListeners keeps them.
        private readonly List<Delegate> _persistent = new List<Delegate>();

        protected void Add(Delegate call) { if (call != null) _calls.Add(call); }
        protected void AddPersistent(Delegate call) { _persistent.Add(call); }
        // Every registration equal to the delegate goes, as in Unity.
        protected void Remove(Delegate call) { _calls.RemoveAll(c => c.Equals(call)); }
        protected Delegate[] Snapshot() { var all = new List<Delegate>(_persistent); all.AddRange(_calls); return all.ToArray(); }

        public void RemoveAllListeners() { _calls.Clear(); }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void AddPersistentListener(UnityAction call) { AddPersistent(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { foreach (UnityAction call in Snapshot()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void AddPersistentListener(UnityAction<T0> call) { AddPersistent(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Snapshot()) call(arg0); }
    }
}
