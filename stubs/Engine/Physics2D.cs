// Stand-in for the engine's 2D physics: circle and box colliders at their transform, rigid bodies moved by
// their velocity each frame, OnTriggerEnter2D when two colliders start to overlap, raycasts against the
// collider shapes, and the OnMouse messages to the collider under the pointer.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        protected Collider2D() { Physics2DWorld.Add(this); }

        internal bool Live => Alive && enabled && owner != null && owner.activeInHierarchy;

        internal abstract Physics2DWorld.Shape Shape();

        internal Vector2 Center => transform.TransformPoint(offset);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Physics2DWorld.Shape Shape()
        {
            var s = transform.lossyScale;
            return new Physics2DWorld.Shape { center = Center, radius = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)) };
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Physics2DWorld.Shape Shape()
        {
            var s = transform.lossyScale;
            Vector2 axis = transform.rotation * Vector3.right;
            return new Physics2DWorld.Shape
            {
                box = true, center = Center, axis = axis.sqrMagnitude > 1e-8f ? axis.normalized : Vector2.right,
                half = new Vector2(size.x * Math.Abs(s.x) / 2f, size.y * Math.Abs(s.y) / 2f)
            };
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Rigidbody2D() { Physics2DWorld.Add(this); }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>Every layer but Ignore Raycast.</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);

        /// <summary>The nearest collider on the ray; a ray that starts inside a collider hits it at distance 0
        /// (a zero direction finds the collider under the origin).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();

        /// <summary>Every collider on the ray, nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Physics2DWorld.LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Shape().Cast(origin, dir, distance, out float t))
                    hits.Add(new RaycastHit2D { collider = c, distance = t, point = origin + dir * t });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }
}

namespace StandIn
{
    using UnityEngine;

    /// <summary>The 2D world: steps at the start of each frame (before FixedUpdate) once a collider or a rigid
    /// body exists: moves the bodies, sends OnTriggerEnter2D for new overlaps and the OnMouse messages.</summary>
    public static class Physics2DWorld
    {
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static HashSet<long> touching = new HashSet<long>();
        static GameObject hovered, pressed;

        static Physics2DWorld()
        {
            Engine.FrameStart += Step;
            Engine.Reset_ += () => { colliders.Clear(); bodies.Clear(); touching.Clear(); hovered = pressed = null; };
        }

        internal static void Add(Collider2D c) => colliders.Add(c);
        internal static void Add(Rigidbody2D b) => bodies.Add(b);

        internal static List<Collider2D> LiveColliders()
        {
            colliders.RemoveAll(c => c.destroyed || (c.owner != null && c.owner.destroyed));
            return colliders.Where(c => c.Live).ToList();
        }

        public static void Step()
        {
            bodies.RemoveAll(b => b.destroyed || (b.owner != null && b.owner.destroyed));
            foreach (var b in bodies.ToArray())
                if (b.owner != null && b.owner.activeInHierarchy && b.velocity != Vector2.zero)
                    b.transform.position += (Vector3)(b.velocity * Time.deltaTime);

            var live = LiveColliders();
            var shapes = live.Select(c => c.Shape()).ToList();
            var now = new HashSet<long>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (live[i].owner == live[j].owner || !shapes[i].Overlaps(shapes[j])) continue;
                    long key = Key(live[i], live[j]);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add((live[i], live[j]));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (a.owner.activeInHierarchy) a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                if (b.owner.activeInHierarchy) b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
            }
            if (live.Count > 0) Mouse(live, shapes);
        }

        static long Key(Collider2D a, Collider2D b)
        {
            long x = a.Id, y = b.Id;
            return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
        }

        /// <summary>OnMouseEnter/Exit to the collider under the pointer (the one nearest the camera), OnMouseDown
        /// to it on a press, then OnMouseDrag and OnMouseUp to the object pressed.</summary>
        static void Mouse(List<Collider2D> live, List<Shape> shapes)
        {
            Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            GameObject over = null;
            float z = float.PositiveInfinity;
            for (int i = 0; i < live.Count; i++)
                if (live[i].gameObject.layer != 2 && shapes[i].Contains(point) && live[i].transform.position.z < z)
                {
                    over = live[i].gameObject;
                    z = live[i].transform.position.z;
                }
            if (over != hovered)
            {
                if (hovered) Send(hovered, "OnMouseExit");
                hovered = over;
                if (over) Send(over, "OnMouseEnter");
            }
            if (Input.GetMouseButtonDown(0) && over)
            {
                pressed = over;
                Send(over, "OnMouseDown");
            }
            else if (Input.GetMouseButton(0) && pressed) Send(pressed, "OnMouseDrag");
            if (Input.GetMouseButtonUp(0) && pressed)
            {
                Send(pressed, "OnMouseUp");
                pressed = null;
            }
        }

        static void Send(GameObject go, string message)
        {
            if (go.activeInHierarchy) go.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>A collider's shape in world units: a circle, or a box turned so its x side lies along axis.</summary>
        internal struct Shape
        {
            public bool box;
            public Vector2 center, axis, half;
            public float radius;

            /// <summary>A point in the box's own frame (x along axis, y across it).</summary>
            Vector2 Local(Vector2 p)
            {
                var d = p - center;
                return new Vector2(d.x * axis.x + d.y * axis.y, -d.x * axis.y + d.y * axis.x);
            }

            Vector2 LocalDir(Vector2 d) => new Vector2(d.x * axis.x + d.y * axis.y, -d.x * axis.y + d.y * axis.x);

            public bool Contains(Vector2 p)
            {
                if (!box) return (p - center).sqrMagnitude <= radius * radius;
                var l = Local(p);
                return Math.Abs(l.x) <= half.x && Math.Abs(l.y) <= half.y;
            }

            /// <summary>Distance from a point to this shape (0 inside).</summary>
            float Distance(Vector2 p)
            {
                if (!box) return Math.Max(0f, (p - center).magnitude - radius);
                var l = Local(p);
                return new Vector2(Math.Max(0f, Math.Abs(l.x) - half.x), Math.Max(0f, Math.Abs(l.y) - half.y)).magnitude;
            }

            public bool Overlaps(Shape other)
            {
                if (!other.box) return Distance(other.center) < other.radius || (box && Contains(other.center));
                if (!box) return other.Overlaps(this);
                // Two boxes: separated when some side's axis parts their projections.
                foreach (var n in new[] { axis, new Vector2(-axis.y, axis.x), other.axis, new Vector2(-other.axis.y, other.axis.x) })
                {
                    float gap = Math.Abs(Vector2.Dot(other.center - center, n));
                    if (gap >= Reach(n) + other.Reach(n)) return false;
                }
                return true;
            }

            /// <summary>Half the box's extent along a unit direction.</summary>
            float Reach(Vector2 n) =>
                half.x * Math.Abs(Vector2.Dot(axis, n)) + half.y * Math.Abs(Vector2.Dot(new Vector2(-axis.y, axis.x), n));

            /// <summary>Where a ray (unit or zero direction) first meets the shape within max; 0 from inside.</summary>
            public bool Cast(Vector2 origin, Vector2 dir, float max, out float t)
            {
                t = 0f;
                if (Contains(origin)) return true;
                if (!box)
                {
                    var m = center - origin;
                    float b = Vector2.Dot(m, dir), disc = b * b - (m.sqrMagnitude - radius * radius);
                    if (disc < 0f || dir.sqrMagnitude == 0f) return false;
                    t = b - (float)Math.Sqrt(disc);
                    return t >= 0f && t <= max;
                }
                Vector2 o = Local(origin), d = LocalDir(dir);
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int k = 0; k < 2; k++)
                {
                    float ok = k == 0 ? o.x : o.y, dk = k == 0 ? d.x : d.y, h = k == 0 ? half.x : half.y;
                    if (Math.Abs(dk) < 1e-9f)
                    {
                        if (Math.Abs(ok) > h) return false;
                        continue;
                    }
                    float t1 = (-h - ok) / dk, t2 = (h - ok) / dk;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                t = near;
                return near <= far && near >= 0f && near <= max;
            }
        }
    }
}
