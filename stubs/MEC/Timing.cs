// Stand-in for MEC (More Effective Coroutines): Timing.RunCoroutine/WaitForSeconds/KillCoroutines, CoroutineHandle; run on UnityEngine.EngineLoop.OnFrame.
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public struct CoroutineHandle
    {
        internal readonly int Id;
        internal CoroutineHandle(int id) { Id = id; }
        public bool IsValid { get { return Id != 0; } }
    }

    /// <summary>
    /// Coroutines yield a time stamp (WaitForSeconds gives LocalTime + delay); the routine resumes on the first frame
    /// at or after it. Any other yielded value resumes it on the next frame. The first step runs inside RunCoroutine.
    /// </summary>
    public static class Timing
    {
        class Routine { public int Id; public IEnumerator<float> Body; public float ResumeAt; }

        static readonly List<Routine> Running = new List<Routine>();
        static int _nextId;

        /// <summary>Seconds counted by this scheduler (sum of Time.deltaTime over frames).</summary>
        public static float LocalTime { get; private set; }

        static Timing()
        {
            EngineLoop.OnFrame += Update;
            EngineLoop.OnReset += () => { Running.Clear(); LocalTime = 0; };
        }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine)
        {
            if (coroutine == null) return default(CoroutineHandle);
            var r = new Routine { Id = ++_nextId, Body = coroutine };
            Running.Add(r);
            Step(r);
            return new CoroutineHandle(r.Id);
        }

        public static float WaitForSeconds(float seconds) { return LocalTime + seconds; }

        /// <summary>Stops the routine; a default or finished handle is ignored.</summary>
        public static int KillCoroutines(CoroutineHandle handle)
        {
            return Running.RemoveAll(r => r.Id == handle.Id && handle.Id != 0);
        }

        /// <summary>Stops every routine.</summary>
        public static int KillCoroutines()
        {
            var n = Running.Count;
            Running.Clear();
            return n;
        }

        static void Update()
        {
            LocalTime += Time.deltaTime;
            foreach (var r in Running.ToArray())
                if (Running.Contains(r) && LocalTime >= r.ResumeAt) Step(r);
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.Body.MoveNext(); }
            catch (System.Exception e) { Debug.LogError("MEC coroutine failed: " + e); more = false; }
            if (!more) { Running.Remove(r); return; }
            var v = r.Body.Current;
            r.ResumeAt = float.IsNaN(v) ? LocalTime : v;
        }
    }
}
