// Stand-in for UnityEngine (Unity engine core): Object, GameObject, Component, Transform, RectTransform, ScriptableObject, TextAsset, Sprite, Texture
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool eDestroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.eDestroyed;
        public static bool operator ==(Object a, Object b) { bool an = Dead(a), bn = Dead(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && Dead(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => eDestroyed ? "null" : name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => EngineLoop.Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.eKeep = true;
        }
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Cloner.Clone(original, null, t => { t.position = position; t.rotation = rotation; });

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in EngineLoop.AllObjects(false))
            {
                if (go is T g) return g;
                foreach (var c in go.eComponents) if (c is T t && !c.eDestroyed) return t;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> eComponents = new List<Component>();
        internal bool eActive = true, eAsset, eKeep; // activeSelf, prefab asset (outside the scene), DontDestroyOnLoad
        public Transform transform { get; private set; }
        /// <summary>The object's layer (0 unless set); Instantiate copies it.</summary>
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            eAsset = EngineLoop.buildingPrefab;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            if (!eAsset) EngineLoop.roots.Add(this);
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        internal void Attach(Component c) { c.gameObject = this; eComponents.Add(c); }

        public bool activeSelf => eActive;
        public bool activeInHierarchy => eActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        [Obsolete] public bool active { get => activeSelf; set => SetActive(value); }
        public void SetActive(bool value)
        {
            if (eActive == value) return;
            eActive = value;
            EngineLoop.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // Asking for a Transform type returns the existing transform here, turning it into a
            // RectTransform first when that type is asked for. Unity refuses to add a plain
            // Transform and returns null.
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!type.IsInstanceOfType(transform)) transform = transform.BecomeRect(this);
                return transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1 })
                    if (t != null && !t.IsAbstract && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb) EngineLoop.Wake(this, mb);
            return c;
        }

        public Component GetComponent(Type type) { foreach (var c in eComponents) if (type.IsInstanceOfType(c)) return c; return null; }
        public T GetComponent<T>() { foreach (var c in eComponents) if (c is T t) return t; return default; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in eComponents) if (c is T t) l.Add(t); return l.ToArray(); }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var l = new List<T>(); GetComponentsInChildren(includeInactive, l); return l.Count > 0 ? l[0] : default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); GetComponentsInChildren(includeInactive, l); return l.ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); Collect(this, includeInactive, result); }
        static void Collect<T>(GameObject go, bool inactive, List<T> result)
        {
            if (!inactive && !go.activeInHierarchy) return;
            foreach (var c in go.eComponents) if (c is T t) result.Add(t);
            foreach (var ch in go.transform.eChildren) Collect(ch.gameObject, inactive, result);
        }
        public T GetComponentInParent<T>() { var l = new List<T>(); GetComponentsInParent(false, l); return l.Count > 0 ? l[0] : default; }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { var l = new List<T>(); GetComponentsInParent(includeInactive, l); return l.ToArray(); }
        public void GetComponentsInParent<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            for (var tr = transform; tr != null; tr = tr.parent)
                if (includeInactive || tr.gameObject.activeInHierarchy)
                    foreach (var c in tr.gameObject.eComponents) if (c is T t) result.Add(t);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => gameObject.GetComponentsInChildren(includeInactive, result);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObject.GetComponentsInParent<T>(includeInactive);
        public void GetComponentsInParent<T>(bool includeInactive, List<T> result) => gameObject.GetComponentsInParent(includeInactive, result);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform eParent;
        internal readonly List<Transform> eChildren = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => eParent; set => SetParent(value, true); }
        public Transform root => eParent == null ? this : eParent.root;
        public int childCount => eChildren.Count;
        public Transform GetChild(int index) => eChildren[index];
        public IEnumerator GetEnumerator() => eChildren.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            for (var t = p; t != null; t = t.eParent) if (t == this) return;
            Vector3 pos = position; Quaternion rot = rotation;
            if (eParent != null) eParent.eChildren.Remove(this); else EngineLoop.roots.Remove(gameObject);
            eParent = p;
            if (p != null) { p.eChildren.Add(this); if (p.gameObject.eAsset) gameObject.eAsset = true; }
            else if (!gameObject.eAsset && !gameObject.eDestroyed) EngineLoop.roots.Add(gameObject);
            // Only world position and rotation are kept when worldPositionStays is true, and
            // localScale is left as it was. Unity also changes localScale so that the world scale
            // stays as close to the same as it can.
            if (worldPositionStays) { position = pos; rotation = rot; }
            EngineLoop.Refresh(gameObject);
        }

        public Vector3 position
        {
            get => eParent == null ? localPosition : eParent.TransformPoint(localPosition);
            set => localPosition = eParent == null ? value : eParent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => eParent == null ? localRotation : eParent.rotation * localRotation;
            set => localRotation = eParent == null ? value : Quaternion.Inverse(eParent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            var q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return eParent == null ? q : eParent.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = Quaternion.Inverse(localRotation) * ((eParent == null ? p : eParent.InverseTransformPoint(p)) - localPosition);
            var s = localScale;
            return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public void Translate(Vector3 translation) => position += rotation * translation;
        [Obsolete] public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;

        // Replaces a plain Transform by a RectTransform (AddComponent<RectTransform>()), keeping place and children.
        internal Transform BecomeRect(GameObject go)
        {
            var r = new RectTransform { eParent = eParent, localPosition = localPosition, localRotation = localRotation, localScale = localScale, gameObject = go };
            r.eChildren.AddRange(eChildren);
            foreach (var c in eChildren) c.eParent = r;
            if (eParent != null) eParent.eChildren[eParent.eChildren.IndexOf(this)] = r;
            go.eComponents[go.eComponents.IndexOf(this)] = r;
            return r;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// This stub has no anchors. anchoredPosition is simply the local position, and rect comes
        /// from sizeDelta and pivot alone, which matches Unity only when a RectTransform's min and
        /// max anchors are the same.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            var r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0));
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) { var so = (ScriptableObject)Activator.CreateInstance(type, true); so.name = ""; return so; }
    }

    public class TextAsset : Object
    {
        public TextAsset() { }
        /// <summary>
        /// bytes stays null when the asset is built from a string here, whereas Unity's bytes
        /// returns the bytes of the text.
        /// </summary>
        public TextAsset(string text) { this.text = text; }
        public string text { get; internal set; }
        public byte[] bytes { get; internal set; }
    }

    public class Texture : Object { }
    public class Sprite : Object { }

    // Instantiate: deep copy of a hierarchy, remapping references into the copied hierarchy to the copies.
    static class Cloner
    {
        public static Object Clone(Object original, Transform parent, Action<Transform> place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is ScriptableObject || original is TextAsset || original is Sprite || original is Texture)
            {
                var o = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, o, map, 0);
                o.name = original.name + "(Clone)";
                return o;
            }
            var src = original as GameObject ?? ((Component)original).gameObject;
            EngineLoop.defer++;
            GameObject root;
            try
            {
                root = Shallow(src, map, parent != null && parent.gameObject.eAsset);
                root.name = src.name + "(Clone)";
                foreach (var kv in map)
                    if (kv.Key is Component c)
                    {
                        if (c is Transform t)
                        {
                            var ct = (Transform)kv.Value;
                            ct.localPosition = t.localPosition; ct.localRotation = t.localRotation; ct.localScale = t.localScale;
                            if (t is RectTransform rt) { var cr = (RectTransform)ct; cr.sizeDelta = rt.sizeDelta; cr.pivot = rt.pivot; }
                        }
                        else CopyFields(c, kv.Value, map, 0);
                        if (c is Behaviour b) ((Behaviour)kv.Value).eEnabled = b.eEnabled;
                    }
                if (parent != null) root.transform.SetParent(parent, false);
                place?.Invoke(root.transform);
            }
            finally { EngineLoop.defer--; }
            EngineLoop.Refresh(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject Shallow(GameObject src, Dictionary<object, object> map, bool asset)
        {
            var was = EngineLoop.buildingPrefab; EngineLoop.buildingPrefab = asset;
            var go = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            EngineLoop.buildingPrefab = was;
            go.eActive = src.eActive;
            go.layer = src.layer;
            map[src] = go; map[src.transform] = go.transform;
            foreach (var c in src.eComponents)
                if (!(c is Transform) && !c.eDestroyed)
                {
                    var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(cc); map[c] = cc;
                    if (cc is MonoBehaviour mb) EngineLoop.Wake(go, mb);
                }
            foreach (var ch in src.transform.eChildren)
            {
                var cg = Shallow(ch.gameObject, map, asset);
                cg.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        static List<FieldInfo> Fields(Type type)
        {
            lock (fieldCache)
            {
                if (fieldCache.TryGetValue(type, out var list)) return list;
                list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                     && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    bool standIn = (t.Namespace ?? "").StartsWith("UnityEngine") || (t.Namespace ?? "").StartsWith("TMPro");
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType)
                            && (f.IsPublic || standIn || f.IsDefined(typeof(SerializeField), true)))
                            list.Add(f);
                }
                return fieldCache[type] = list;
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                   && !(t.Namespace ?? "").StartsWith("System");
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map, depth));
        }

        static object Copy(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                // A null field stays null in the copy here. On Instantiate, Unity's serializer
                // gives a null field of a serializable class, array or list a new empty value.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) nl.Add(Copy(e, map, depth));
                    return nl;
            }
            var type = v.GetType();
            if (type.IsValueType || depth >= 10) return v;
            var n = Activator.CreateInstance(type, true);
            CopyFields(v, n, map, depth + 1);
            return n;
        }
    }
}
