// Stand-in for UnityEngine (Unity engine core): Behaviour, MonoBehaviour, coroutines and yield instructions
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool eEnabled = true;
        public bool enabled
        {
            get => eEnabled;
            set { if (eEnabled == value) return; eEnabled = value; if (this is MonoBehaviour mb) EngineLoop.Toggle(mb); }
        }
        public bool isActiveAndEnabled => eEnabled && gameObject.activeInHierarchy;
    }

    // Engine messages (Awake, OnEnable, Start, Update, FixedUpdate, OnDisable, OnDestroy) are found by name; see EngineLoop.
    public class MonoBehaviour : Behaviour
    {
        internal bool eAwoken, eOn, eStarted;
        internal readonly List<Coroutine> eRoutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) EngineLoop.Finish(routine); }
        public void StopCoroutine(IEnumerator routine)
        {
            var co = eRoutines.Find(c => c.routine == routine);
            if (co != null) EngineLoop.Finish(co);
        }
        public void StopAllCoroutines() { foreach (var co in eRoutines.ToArray()) EngineLoop.Finish(co); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;   // what the routine last yielded
        internal int frame;     // frame of that yield
        internal double until;  // for WaitForSeconds
        internal bool done;
    }

    // Keeps no countdown state: one instance can be yielded again and again.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        volatile bool done;
        public bool isDone => done;
        public float progress => done ? 1f : 0f;
        internal void Complete() => done = true;
    }
}
