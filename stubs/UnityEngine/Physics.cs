// Part of the engine stand-in: plain physics, bodies moved by velocity, bounds overlaps and ray tests, no solver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each step moves every rigidbody from Host.Live by its velocity. It then pairs enabled
    /// colliders whose world bounds boxes overlap and sends Enter, Stay and Exit messages by
    /// comparing these pairs with the ones kept from the last step. Rays are tested against the
    /// same boxes. Contacts never push bodies apart, unlike Unity's solver.
    /// </summary>
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void AddForce(Vector3 f) => velocity += f * Time.fixedDeltaTime / mass;

        /// <summary>
        /// Velocity is applied as it stands: Physics.gravity is never added, whereas in Unity
        /// bodies with useGravity on, which is the default, fall. No angular motion exists, so the
        /// rotation freeze flags do nothing.
        /// </summary>
        internal void Step(float dt)
        {
            Vector3 v = velocity;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            transform.position += v * dt;
        }
    }

    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual Vector3 LocalCenter => Vector3.zero;
        // Half the size of the world-aligned box around the turned, scaled shape.
        internal virtual Vector3 Extents(Vector3 scale, Quaternion r) => Vector3.zero;
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
                return new Bounds(transform.TransformPoint(LocalCenter), Extents(s, transform.rotation) * 2);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
        internal override Vector3 LocalCenter => center;
        internal override Vector3 Extents(Vector3 scale, Quaternion r)
        {
            Vector3 e = Vector3.Scale(scale, size) * 0.5f;
            Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
            return new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }
        internal override Vector3 LocalCenter => center;
        internal override Vector3 Extents(Vector3 scale, Quaternion r) => Vector3.one * radius * Math.Max(scale.x, Math.Max(scale.y, scale.z));
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public Vector3 center { get; set; }
        internal override Vector3 LocalCenter => center;
        // An upright capsule: the segment between the two sphere centres, widened by the radius.
        internal override Vector3 Extents(Vector3 scale, Quaternion r)
        {
            float rad = radius * Math.Max(scale.x, scale.z);
            Vector3 axis = r * new Vector3(0, Math.Max(0, height * scale.y * 0.5f - rad), 0);
            return new Vector3(Math.Abs(axis.x) + rad, Math.Abs(axis.y) + rad, Math.Abs(axis.z) + rad);
        }
    }


    public class Rigidbody2D : Component { }
    public class Collider2D : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal virtual Vector3 LocalSize => Vector3.one;
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(transform.lossyScale, LocalSize));
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Vector3 LocalSize => new Vector3(radius * 2, radius * 2, 1);
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        internal float m_Distance;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        static readonly HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();

        static IEnumerable<Collider> Colliders() =>
            Host.Live<Collider>().Where(c => c.enabled);

        internal static void Step()
        {
            foreach (Rigidbody rb in Host.Live<Rigidbody>())
                rb.Step(Time.fixedDeltaTime);
            Overlaps(Colliders().Select(c => ((Component)c, (Component)c.attachedRigidbody, c.bounds, c.isTrigger)).ToList(), "");
            Overlaps(Host.Live<Collider2D>().Where(c => c.enabled)
                .Select(c => ((Component)c, (Component)c.GetComponentInParent<Rigidbody2D>(), c.bounds, c.isTrigger)).ToList(), "2D");
        }

        /// <summary>
        /// Contact is decided by the world-aligned bounds boxes, not by the real shapes as in
        /// Unity, so two spheres touch here as soon as their boxes' corners meet.
        /// </summary>
        static void Overlaps(List<(Component col, Component body, Bounds bounds, bool trigger)> cols, string suffix)
        {
            var now = new HashSet<(Component, Component)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var a = cols[i]; var b = cols[j];
                    if (a.body == null && b.body == null || a.body != null && a.body == b.body) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add((a.col, b.col));
                }
            foreach (var pair in now) Contact(pair, (touching.Contains(pair) ? "Stay" : "Enter") + suffix);
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 is Collider2D == (suffix != "")).ToList())
            {
                touching.Remove(pair);
                Contact(pair, "Exit" + suffix);
            }
            touching.UnionWith(now);
        }

        internal static void Reset() => touching.Clear();

        static void Contact((Component a, Component b) pair, string phase)
        {
            // Every 2D pair counts as a trigger, so 2D contacts only give OnTrigger...2D messages
            // with the other Collider2D as argument. Unity sends OnCollision...2D with a
            // Collision2D for non-trigger colliders.
            bool trigger = pair.a is Collider2D || ((Collider)pair.a).isTrigger || ((Collider)pair.b).isTrigger;
            Tell(pair.a, pair.b, phase, trigger);
            Tell(pair.b, pair.a, phase, trigger);
        }

        static void Tell(Component self, Component other, string phase, bool trigger)
        {
            if (self.destroyed || self.gameObject.destroyed) return;
            object arg = trigger ? (object)other : new Collision { collider = (Collider)other };
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            var receivers = new List<GameObject> { self.gameObject };
            Component rb = self is Collider c ? c.attachedRigidbody : self.GetComponentInParent<Rigidbody2D>();
            if (rb != null && rb.gameObject != self.gameObject) receivers.Add(rb.gameObject);
            foreach (GameObject go in receivers)
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
                    m.Send(message, arg);
        }

        // Slab test of a ray against an axis-aligned box; the entry distance, or -1 when missed.
        static float Hit(Bounds b, Vector3 o, Vector3 d, out Vector3 normal)
        {
            float tmin = 0, tmax = float.MaxValue;
            normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < b.min[i] || o[i] > b.max[i]) return -1;
                    continue;
                }
                float t1 = (b.min[i] - o[i]) / d[i], t2 = (b.max[i] - o[i]) / d[i];
                float sign = -1;
                if (t1 > t2) { (t1, t2) = (t2, t1); sign = 1; }
                if (t1 > tmin) { tmin = t1; normal = Vector3.zero; normal[i] = sign; }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return -1;
            }
            return tmin;
        }

        /// <summary>
        /// Hits are tested against bounds boxes rather than shapes and come sorted nearest first,
        /// whereas Unity tests the real shape and returns RaycastAll results in no set order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector3 d = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                // As in the engine, a ray starting inside a collider does not hit it.
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.bounds.Contains(origin)) continue;
                float t = Hit(c.bounds, origin, d, out Vector3 n);
                if (t >= 0 && t <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, m_Distance = t, point = origin + d * t, normal = n == Vector3.zero ? -d : n });
            }
            return hits.OrderBy(h => h.m_Distance).ToArray();
        }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            RaycastAll(ray.origin, ray.direction, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hit = RaycastAll(origin, direction, maxDistance, layerMask).FirstOrDefault();
            return hit.collider != null;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(origin, direction, out _, maxDistance, layerMask);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = DefaultRaycastLayers) =>
            Raycast(start, end - start, out hit, (end - start).magnitude, layerMask);
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) => Linecast(start, end, out _, layerMask);
    }
}
