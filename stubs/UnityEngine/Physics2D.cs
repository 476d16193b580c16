// Stand-in for UnityEngine's 2D physics, only as far as the scripts use it: colliders with bounds, point and
// circle queries by layer mask, trigger and collision enter/exit messages from overlaps (solid colliders that touch
// count), and Rigidbody2D positions and velocities. Plain physics: dynamic bodies take gravity and are stopped where
// their solid colliders would enter other solid ones, box against box; no forces, bounces, friction or rotation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        internal static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
        public int value;
        public static int NameToLayer(string name) => System.Array.IndexOf(names, name);
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }

    [System.Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool simulated { get; set; } = true;
        public RigidbodyConstraints2D constraints { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public RigidbodyType2D bodyType { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        /// <summary>Where MovePosition sends a dynamic body in the next physics step.</summary>
        internal Vector2? target;
        /// <summary>A dynamic body goes there in the next physics step, as far as solid colliders let it; another at once.</summary>
        public void MovePosition(Vector2 p)
        {
            if (simulated && bodyType == RigidbodyType2D.Dynamic) target = p;
            else position = p;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public virtual Bounds bounds => new Bounds(transform.position + (Vector3)offset, Vector3.zero);
        public bool OverlapPoint(Vector2 point) => isActiveAndEnabled && bounds.Contains(point);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        private float WorldRadius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
        public override Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.one * 2f * WorldRadius);
        public new bool OverlapPoint(Vector2 point) => isActiveAndEnabled && Vector2.Distance(point, transform.TransformPoint(offset)) <= WorldRadius;
    }

    public static class Physics2D
    {
        public const int AllLayers = -1;
        public const int DefaultRaycastLayers = ~(1 << 2);
        private static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Vector2 gravity = new Vector2(0f, -9.81f);
        /// <summary>How near solid colliders count as touching, and how far they may lie inside each other and still slide past.</summary>
        private const float Skin = 0.01f;

        public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        private static IEnumerable<Collider2D> Colliders(int layerMask) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => c.isActiveAndEnabled && (layerMask & (1 << c.gameObject.layer)) != 0);
        private static bool Contains(Collider2D c, Vector2 p) => c is CircleCollider2D circle ? circle.OverlapPoint(p) : c.OverlapPoint(p);

        /// <summary>The collider under the point; among several, the one nearest the camera (lowest z), as a raycast finds it.</summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) => OverlapPointAll(point, layerMask).FirstOrDefault();
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers) =>
            Colliders(layerMask).Where(c => Contains(c, point)).OrderBy(c => c.transform.position.z).ToArray();
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            Colliders(layerMask).Where(c => Vector2.Distance(c.bounds.ClosestPoint(point), point) <= radius)
                .OrderBy(c => Vector2.Distance(c.bounds.center, point)).ToArray();

        /// <summary>
        /// Adds gravity to the dynamic bodies' velocity, moves the bodies by their velocity and to where MovePosition sent
        /// them (a dynamic one stopped at solid colliders, its speed that way lost), and sends the enter and exit messages
        /// of the pairs that began or ended touching.
        /// </summary>
        internal static void Simulate()
        {
            Collider2D[] all = Colliders(AllLayers).ToArray();
            // Each collider's body and bounds, read once for the step; the bounds follow the moves.
            Rigidbody2D[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
            Bounds[] bounds = all.Select(c => c.bounds).ToArray();
            int[] solids = Enumerable.Range(0, all.Length).Where(i => !all[i].isTrigger).ToArray();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                Vector2 target = body.target ?? body.position;
                body.target = null;
                if (!body.simulated || body.bodyType == RigidbodyType2D.Static) continue;
                bool freeX = (body.constraints & RigidbodyConstraints2D.FreezePositionX) == 0, freeY = (body.constraints & RigidbodyConstraints2D.FreezePositionY) == 0;
                if (IsDynamic(body) && freeY) body.velocity += gravity * body.gravityScale * Time.fixedDeltaTime;
                Vector2 step = new Vector2(freeX ? body.velocity.x : 0f, freeY ? body.velocity.y : 0f) * Time.fixedDeltaTime + target - body.position;
                if (step == Vector2.zero) continue;
                Vector2 moved = Move(body, step, all, bodies, bounds, solids);
                body.velocity = new Vector2(moved.x == step.x ? body.velocity.x : 0f, moved.y == step.y ? body.velocity.y : 0f);
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if ((ra == null && rb == null) || ra == rb && ra != null) continue;
                    bool solid = !a.isTrigger && !b.isTrigger;
                    if (ignored.Contains((a.gameObject.layer, b.gameObject.layer)) || !(solid ? Grown(bounds[i]) : bounds[i]).Intersects(bounds[j])) continue;
                    // As in Unity, solid contacts need a dynamic body: a kinematic one passes static colliders silently.
                    if (solid && !IsDynamic(ra) && !IsDynamic(rb)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) Message(a, b, "Enter");
                }
            foreach (var pair in touching.ToArray())
                if (!now.Contains(pair))
                {
                    touching.Remove(pair);
                    if (pair.Item1 != null && pair.Item2 != null) Message(pair.Item1, pair.Item2, "Exit");
                }
            touching.UnionWith(now);
        }

        private static bool IsDynamic(Rigidbody2D body) => body != null && body.bodyType == RigidbodyType2D.Dynamic;
        private static Bounds Grown(Bounds b) => new Bounds(b.center, b.size + new Vector3(2f * Skin, 2f * Skin, 0f));

        /// <summary>
        /// Moves a body by delta along x and then along y, a dynamic one stopped on each where one of its solid colliders
        /// would enter a solid collider of another body or of none (layers that ignore each other aside); its colliders'
        /// bounds follow it. Returns the move made.
        /// </summary>
        private static Vector2 Move(Rigidbody2D body, Vector2 delta, Collider2D[] all, Rigidbody2D[] bodies, Bounds[] bounds, int[] solids)
        {
            int[] own = Enumerable.Range(0, all.Length).Where(i => ReferenceEquals(bodies[i], body)).ToArray();
            for (int axis = 0; axis < 2; axis++)
            {
                foreach (int i in own.Where(i => IsDynamic(body) && !all[i].isTrigger))
                    foreach (int j in solids)
                        if (!ReferenceEquals(bodies[j], body) && !ignored.Contains((all[i].gameObject.layer, all[j].gameObject.layer)))
                            delta[axis] = Stop(bounds[i], bounds[j], axis, delta[axis]);
                Vector2 moved = axis == 0 ? new Vector2(delta.x, 0f) : new Vector2(0f, delta.y);
                body.position += moved;
                foreach (int i in own) bounds[i].center += (Vector3)moved;
            }
            return delta;
        }

        /// <summary>
        /// How far a may move along the axis (0 for x, 1 for y) for d, before b stops it: b does if it lies on the side
        /// a moves to and they overlap across the axis (more than the skin) more than along it, that is b lies ahead of
        /// a, or a is less deep in b this way than across. a stops touching b, or where it already is if inside b.
        /// </summary>
        private static float Stop(Bounds a, Bounds b, int axis, float d)
        {
            float along = Overlap(a, b, axis), across = Overlap(a, b, 1 - axis);
            if (d == 0f || across <= Skin || along >= across || (d > 0f) != (b.center[axis] > a.center[axis])) return d;
            float room = Mathf.Max(0f, -along);
            return Mathf.Clamp(d, -room, room);
        }

        private static float Overlap(Bounds a, Bounds b, int axis) => Mathf.Min(a.max[axis], b.max[axis]) - Mathf.Max(a.min[axis], b.min[axis]);

        /// <summary>A collider being destroyed ends its contacts, with their exit messages, as Unity sends them on destruction.</summary>
        internal static void Removed(Collider2D collider)
        {
            foreach (var pair in touching.ToArray())
                if (pair.Item1 == collider || pair.Item2 == collider)
                {
                    touching.Remove(pair);
                    if (pair.Item1 != null && pair.Item2 != null) Message(pair.Item1, pair.Item2, "Exit");
                }
        }

        private static void Message(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.Send(a.gameObject, "OnTrigger" + phase + "2D", b);
                Engine.Send(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                Engine.Send(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = b });
                Engine.Send(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = a });
            }
        }
    }
}
