// Stand-in for UnityEngine physics and UnityEngine.AI (Unity engine): Physics, RaycastHit, LayerMask, Collider, Box/Sphere/TerrainCollider, NavMesh
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    /// <summary>Layer names: Unity's built-ins, then game names; an unknown name gets the next free layer from 8 on first use.</summary>
    [Serializable]
    public struct LayerMask
    {
        private static readonly string[] Names = new string[32];
        [SerializeField] private int m_Mask;

        static LayerMask()
        {
            Names[0] = "Default"; Names[1] = "TransparentFX"; Names[2] = "Ignore Raycast"; Names[4] = "Water"; Names[5] = "UI";
            Names[8] = "TerrainLayer";
        }

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int mask) { return new LayerMask { m_Mask = mask }; }

        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? Names[layer] ?? "" : ""; }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (Names)
            {
                int i = Array.IndexOf(Names, layerName);
                if (i >= 0) return i;
                for (i = 8; i < 32; i++)
                    if (Names[i] == null) { Names[i] = layerName; return i; }
                return -1;
            }
        }

        /// <summary>
        /// NameToLayer gives unknown names a fresh layer here, so they still add a bit until layers
        /// 8 to 31 are all taken. Unity returns -1 for unknown names, so GetMask leaves them out.
        /// </summary>
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    /// <summary>Shapes are axis-aligned and follow transform.position and localScale; rotation is ignored.</summary>
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>Distance along the unit ray to the entry point, or false (also when the ray starts inside).</summary>
        internal abstract bool Cast(Vector3 origin, Vector3 dir, out float t, out Vector3 normal);
        internal abstract bool Overlaps(Vector3 centre, float radius);

        internal Vector3 Centre(Vector3 localCentre)
        {
            var s = transform.localScale;
            return transform.position + new Vector3(localCentre.x * s.x, localCentre.y * s.y, localCentre.z * s.z);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        private void Box(out Vector3 min, out Vector3 max)
        {
            var c = Centre(center);
            var s = transform.localScale;
            var half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            min = c - half;
            max = c + half;
        }

        internal override bool Cast(Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            Vector3 min, max;
            Box(out min, out max);
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float oi = WorldMath.Get(o, i), di = WorldMath.Get(d, i), lo = WorldMath.Get(min, i), hi = WorldMath.Get(max, i);
                if (Math.Abs(di) < 1e-9f)
                {
                    if (oi < lo || oi > hi) { t = 0; normal = default(Vector3); return false; }
                    continue;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
                if (t1 > enter) { enter = t1; axis = i; }
                if (t2 < exit) exit = t2;
            }
            t = enter;
            normal = default(Vector3);
            if (axis < 0 || enter < 0 || enter > exit) return false;
            float sign = WorldMath.Get(d, axis) > 0 ? -1f : 1f;
            normal = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0);
            return true;
        }

        internal override bool Overlaps(Vector3 p, float r)
        {
            Vector3 min, max;
            Box(out min, out max);
            var q = new Vector3(Math.Max(min.x, Math.Min(p.x, max.x)), Math.Max(min.y, Math.Min(p.y, max.y)), Math.Max(min.z, Math.Min(p.z, max.z)));
            var d = p - q;
            return WorldMath.Dot(d, d) <= r * r;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        private float WorldRadius()
        {
            var s = transform.localScale;
            return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }

        internal override bool Cast(Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            var c = Centre(center);
            float r = WorldRadius();
            var m = o - c;
            float b = WorldMath.Dot(m, d), k = WorldMath.Dot(m, m) - r * r, disc = b * b - k;
            t = -b - (float)Math.Sqrt(Math.Max(disc, 0f));
            normal = default(Vector3);
            if (k <= 0 || disc < 0 || t < 0) return false;
            normal = WorldMath.Normalize(o + d * t - c);
            return true;
        }

        internal override bool Overlaps(Vector3 p, float r)
        {
            var d = p - Centre(center);
            float sum = r + WorldRadius();
            return WorldMath.Dot(d, d) <= sum * sum;
        }
    }

    /// <summary>Flat ground: the horizontal plane at transform.position.y, unbounded.</summary>
    public class TerrainCollider : Collider
    {
        internal override bool Cast(Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            float y = transform.position.y;
            normal = new Vector3(0, o.y >= y ? 1 : -1, 0);
            t = Math.Abs(d.y) < 1e-9f ? -1f : (y - o.y) / d.y;
            return t > 0 || (t == 0 && d.y < 0);
        }

        internal override bool Overlaps(Vector3 p, float r) { return Math.Abs(p.y - transform.position.y) <= r; }
    }

    /// <summary>Queries test the enabled colliders on active objects whose gameObject.layer is in the mask.</summary>
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;
        public static bool queriesHitTriggers { get; set; } = true;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = default(RaycastHit);
            if (WorldMath.Dot(direction, direction) < 1e-12f) return false;
            var dir = WorldMath.Normalize(direction);
            bool found = false;
            foreach (var col in Colliders(layerMask, queryTriggerInteraction))
            {
                float t;
                Vector3 n;
                if (!col.Cast(origin, dir, out t, out n) || t > maxDistance || (found && t >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { point = origin + dir * t, normal = n, distance = t, collider = col };
                found = true;
            }
            return found;
        }

        /// <summary>
        /// Unlike Unity's overload, this one takes no QueryTriggerInteraction, so it always follows
        /// queriesHitTriggers.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask);
        }

        /// <summary>Never null; empty when nothing touches the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var found = new List<Collider>();
            foreach (var col in Colliders(layerMask, queryTriggerInteraction))
                if (col.Overlaps(position, radius)) found.Add(col);
            return found.ToArray();
        }

        private static IEnumerable<Collider> Colliders(int layerMask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            foreach (var col in WorldQuery.All<Collider>())
                if (col.enabled && (layerMask & (1 << col.gameObject.layer)) != 0 && (triggers || !col.isTrigger))
                    yield return col;
        }
    }

    internal static class WorldMath
    {
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static Vector3 Normalize(Vector3 v) { float m = (float)Math.Sqrt(Dot(v, v)); return m > 1e-9f ? v * (1f / m) : new Vector3(0, 0, 0); }
        public static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
    }

    internal static class WorldQuery
    {
        /// <summary>Components of type T on active objects of the scene, in hierarchy order.</summary>
        public static IEnumerable<T> All<T>() where T : Component
        {
            foreach (var root in EngineLoop.Roots)
                foreach (var c in root.GetComponentsInChildren<T>(false))
                    if (c != null) yield return c;
        }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>All ground is walkable: the sample is the point itself.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, normal = new Vector3(0, 1, 0), distance = 0f, mask = 1, hit = true };
            return true;
        }
    }
}
