// Stand-in for UnityEngine (Unity engine core): the player loop (lifecycle messages, coroutines, destroys, frames), Time
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        /// <summary>
        /// The same as unscaledTime here, so it moves only when frames run; Unity's counts real
        /// time since startup.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
    }

    // Stand-in only: the host and the tests drive the engine through this class.
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        internal static int defer;            // > 0: lifecycle messages wait (scene building, cloning)
        internal static bool buildingPrefab;  // new GameObjects are prefab assets, outside the scene
        static double time;

        /// <summary>Raised once per frame after Update and coroutines, for other stand-ins (tweens, MEC) to advance.</summary>
        public static event Action OnFrame;
        /// <summary>Raised by Reset, for other stand-ins to drop their state.</summary>
        public static event Action OnReset;
        /// <summary>Exceptions thrown by engine messages and coroutines (logged, as Unity does, and kept here).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static IEnumerable<GameObject> Roots => roots.ToArray();

        public static void Reset(string persistentDataPath, bool developerBuild)
        {
            foreach (var go in AllObjects(true)) { go.eDestroyed = true; foreach (var c in go.eComponents) c.eDestroyed = true; }
            roots.Clear(); behaviours.Clear(); pendingStart.Clear(); coroutines.Clear(); pendingDestroy.Clear(); Exceptions.Clear();
            defer = 0; buildingPrefab = false; time = 0;
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0; Time.frameCount = 0; Time.timeScale = 1;
            Application.Reset(persistentDataPath, developerBuild);
            Resources.Clear();
            SceneManager.Clear();
            OnReset?.Invoke();
        }

        /// <summary>One frame: scene loads asked for, pending Starts, FixedUpdate, Update, coroutines, OnFrame,
        /// end-of-frame coroutines, deferred destroys.</summary>
        public static void Frame(float deltaTime = 1f / 30f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime; Time.unscaledTime += deltaTime;
            // deltaTime is not capped by maximumDeltaTime as it is in Unity, so a long step passes
            // in full.
            Time.deltaTime = deltaTime * Time.timeScale; time += Time.deltaTime; Time.time = (float)time;
            SceneManager.LoadPending();
            RunStarts();
            // FixedUpdate runs exactly once per frame here, whatever fixedDeltaTime is; Unity runs
            // it once per fixed step, which can be zero or several times a frame.
            foreach (var mb in behaviours.ToArray()) if (mb.eOn && mb.eStarted && !mb.eDestroyed) Send(mb, FixedUpdateMsg);
            foreach (var mb in behaviours.ToArray()) if (mb.eOn && mb.eStarted && !mb.eDestroyed) Send(mb, UpdateMsg);
            ResumeCoroutines(false);
            try { OnFrame?.Invoke(); } catch (Exception e) { Report(e); }
            ResumeCoroutines(true);
            FlushDestroys();
        }

        /// <summary>Frames of 1/30 s (unscaled) until that much time has passed.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds * 30 - 1e-3); n > 0; n--) Frame();
        }

        /// <summary>Depth-first over all scene roots, inactive objects included; first object with that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (var go in AllObjects(true)) if (go.name == name) return go;
            return null;
        }

        /// <summary>A new prefab asset: outside the scene, gets no lifecycle messages; clone it with Instantiate.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            buildingPrefab = true;
            try { return new GameObject(name, components); } finally { buildingPrefab = false; }
        }

        /// <summary>Builds objects as a scene load does: Awake/OnEnable wait until build returns (fields set by then).</summary>
        public static void Load(Action build)
        {
            defer++;
            try { build(); } catch (Exception e) { Report(e); } finally { defer--; }
            foreach (var go in roots.ToArray()) Refresh(go);
        }

        internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            var stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (t.gameObject.eDestroyed || (!includeInactive && !t.gameObject.activeSelf)) continue;
                yield return t.gameObject;
                for (int i = t.eChildren.Count - 1; i >= 0; i--) stack.Push(t.eChildren[i]);
            }
        }

        // ---- messages
        const int AwakeMsg = 0, OnEnableMsg = 1, StartMsg = 2, UpdateMsg = 3, FixedUpdateMsg = 4, OnDisableMsg = 5, OnDestroyMsg = 6, OnMouseDragMsg = 7;
        static readonly string[] messageNames = { "Awake", "OnEnable", "Start", "Update", "FixedUpdate", "OnDisable", "OnDestroy", "OnMouseDrag" };
        static readonly Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();

        static object Send(MonoBehaviour mb, int msg)
        {
            var type = mb.GetType();
            if (!messages.TryGetValue(type, out var ms))
            {
                messages[type] = ms = new MethodInfo[messageNames.Length];
                for (int i = 0; i < ms.Length; i++)
                    for (var t = type; t != typeof(MonoBehaviour) && ms[i] == null; t = t.BaseType)
                        ms[i] = t.GetMethod(messageNames[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            if (ms[msg] == null) return null;
            try { return ms[msg].Invoke(mb, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (Exception e) { Report(e); }
            return null;
        }

        /// <summary>The mouse message a pressed object with a collider gets while the pointer moves: to every script on it.</summary>
        internal static void MouseDrag(GameObject go)
        {
            foreach (var c in go.eComponents.ToArray()) if (c is MonoBehaviour mb) Send(mb, OnMouseDragMsg);
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        static bool Dying(MonoBehaviour mb) => mb.eDestroyed || pendingDestroy.Contains(mb) || pendingDestroy.Contains(mb.gameObject);

        // A component was added.
        internal static void Wake(GameObject go, MonoBehaviour mb)
        {
            behaviours.Add(mb);
            if (defer == 0) Activate(mb);
        }

        // Awake once, then OnEnable, for a behaviour of a live active object.
        static void Activate(MonoBehaviour mb)
        {
            var go = mb.gameObject;
            if (go.eAsset || mb.eDestroyed || !go.activeInHierarchy) return;
            if (!mb.eAwoken) { mb.eAwoken = true; Send(mb, AwakeMsg); }
            if (mb.eEnabled && !mb.eOn && go.activeInHierarchy && !Dying(mb))
            {
                mb.eOn = true;
                Send(mb, OnEnableMsg);
                if (!mb.eStarted) pendingStart.Add(mb);
            }
        }

        static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
        {
            if (mb.eOn) { mb.eOn = false; Send(mb, OnDisableMsg); }
            if (stopCoroutines) mb.StopAllCoroutines();
        }

        // Brings the behaviours of go and its children in line with activeInHierarchy.
        internal static void Refresh(GameObject go)
        {
            if (defer > 0 || go.eAsset || go.eDestroyed) return;
            foreach (var c in go.eComponents.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (go.activeInHierarchy) Activate(mb);
                    else if (mb.eOn || mb.eRoutines.Count > 0) Deactivate(mb, true);
                }
            foreach (var ch in go.transform.eChildren.ToArray()) Refresh(ch.gameObject);
        }

        // Behaviour.enabled changed. Like Unity, disabling does not stop coroutines.
        internal static void Toggle(MonoBehaviour mb)
        {
            if (defer > 0 || mb.gameObject.eAsset || !mb.gameObject.activeInHierarchy) return;
            if (mb.eEnabled) Activate(mb); else Deactivate(mb, false);
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var mb in list)
                {
                    if (mb.eStarted || !mb.eOn || Dying(mb)) continue;
                    mb.eStarted = true;
                    if (Send(mb, StartMsg) is IEnumerator e) StartCoroutine(mb, e);
                }
            }
        }

        // ---- destroy
        internal static void Destroy(Object obj)
        {
            if (obj == null || pendingDestroy.Contains(obj)) return;
            pendingDestroy.Add(obj);
        }

        static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                var o = pendingDestroy[0];
                DestroyNow(o);
                pendingDestroy.Remove(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            switch (obj)
            {
                case GameObject go:
                    Disable(go);
                    Kill(go);
                    var t = go.transform;
                    if (t.eParent != null) t.eParent.eChildren.Remove(t); else roots.Remove(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb) { Deactivate(mb, true); if (mb.eAwoken) Send(mb, OnDestroyMsg); behaviours.Remove(mb); }
                    c.eDestroyed = true;
                    c.gameObject.eComponents.Remove(c);
                    break;
                default:
                    obj.eDestroyed = true;
                    break;
            }
        }

        static void Disable(GameObject go)
        {
            foreach (var c in go.eComponents.ToArray()) if (c is MonoBehaviour mb) Deactivate(mb, true);
            foreach (var ch in go.transform.eChildren.ToArray()) Disable(ch.gameObject);
        }

        static void Kill(GameObject go)
        {
            foreach (var ch in go.transform.eChildren.ToArray()) Kill(ch.gameObject);
            foreach (var c in go.eComponents.ToArray())
            {
                if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); if (mb.eAwoken) Send(mb, OnDestroyMsg); behaviours.Remove(mb); }
                c.eDestroyed = true;
            }
            go.eDestroyed = true;
        }

        // ---- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (owner.eDestroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { routine = routine, owner = owner };
            owner.eRoutines.Add(co);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            object y;
            try
            {
                if (!co.routine.MoveNext()) { Finish(co); return; }
                y = co.routine.Current;
            }
            catch (Exception e) { Report(e); Finish(co); return; }
            if (co.done) return;
            co.frame = Time.frameCount;
            co.wait = y;
            if (y is WaitForSeconds w) co.until = time + w.seconds;
            else if (y is IEnumerator nested) co.wait = StartCoroutine(co.owner, nested);
        }

        internal static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
            co.owner.eRoutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Time.frameCount <= co.frame) return false;
            switch (co.wait)
            {
                case WaitForSeconds _: return time + 1e-5 >= co.until;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                // Any other yield, null included, resumes on the next frame after Update; Unity
                // handles WaitForFixedUpdate separately and resumes it after the physics step.
                default: return true;
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && Ready(co, endOfFrame)) Step(co);
        }
    }
}
