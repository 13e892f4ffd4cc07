// Engine stand-in (UnityEngine): physics, not simulated. Bodies keep the velocity, body type and forces the scripts
// set; the 2D queries (Raycast, RaycastAll, OverlapBoxAll, OverlapCircle, OverlapCircleAll) answer from the enabled
// colliders' bounds and the layer masks. As the game's physics settings have it, a ray ignores a collider that
// contains its origin. Collisions and triggers are messages the host sends.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>
        /// A fixed table of layer names; Unity reads them from the project's layer settings, so
        /// NameToLayer here knows only these names.
        /// </summary>
        static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Boundary", "Invisible", "MoveAndRoutateGround", "NothingToDo", "PushText", "PlayerBoss",
        };

        int m_Mask;

        public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
    }

    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public enum RigidbodyInterpolation2D { None = 0, Interpolate = 1, Extrapolate = 2 }

    public enum CollisionDetectionMode2D { Discrete = 0, Continuous = 1 }

    public class Rigidbody2D : Component
    {
        Vector2 m_Velocity;
        RigidbodyType2D m_BodyType;
        RigidbodyConstraints2D m_Constraints;
        RigidbodyInterpolation2D m_Interpolation;
        CollisionDetectionMode2D m_CollisionDetection;
        internal bool fullKinematicContacts;
        internal float mass = 1f;

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public RigidbodyType2D bodyType
        {
            internal get { return m_BodyType; }
            set { m_BodyType = value; }
        }

        public bool isKinematic
        {
            get { return m_BodyType == RigidbodyType2D.Kinematic; }
            set { m_BodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public RigidbodyConstraints2D constraints
        {
            internal get { return m_Constraints; }
            set { m_Constraints = value; }
        }

        public RigidbodyInterpolation2D interpolation
        {
            get { return m_Interpolation; }
            set { m_Interpolation = value; }
        }

        public CollisionDetectionMode2D collisionDetectionMode
        {
            get { return m_CollisionDetection; }
            set { m_CollisionDetection = value; }
        }

        public bool useFullKinematicContacts { set { fullKinematicContacts = value; } }

        // Force mode: the velocity changes by force over mass, times the physics step.
        public void AddForce(Vector2 force)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic) return;
            m_Velocity = m_Velocity + force * (Time.fixedDeltaTime / mass);
        }
    }

    public class Collider2D : Behaviour
    {
        internal bool effector;
        internal Vector2 offset;

        public bool usedByEffector { set { effector = value; } }

        internal virtual Vector2 LocalSize { get { return Vector2.one; } }

        /// <summary>
        /// An axis-aligned box built from the transform's position, scale and the offset only,
        /// ignoring rotation; Unity's bounds enclose the rotated shape.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = LocalSize;
                Vector3 center = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0f);
                return new Bounds(center, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        internal Vector2 size = Vector2.one;

        internal override Vector2 LocalSize { get { return size; } }
    }

    /// <summary>
    /// Treated as a box of a set size; Unity builds this collider from its polygon points, and its
    /// queries test that shape rather than a box.
    /// </summary>
    public class PolygonCollider2D : Collider2D
    {
        internal Vector2 size = Vector2.one;

        internal override Vector2 LocalSize { get { return size; } }
    }

    public class PlatformEffector2D : Behaviour { }

    public struct ContactPoint2D
    {
        Vector2 m_Normal;

        internal ContactPoint2D(Vector2 normal) { m_Normal = normal; }

        public Vector2 normal { get { return m_Normal; } }
    }

    public class Collision2D
    {
        readonly Collider2D m_Collider;
        readonly ContactPoint2D[] m_Contacts;

        // What the receiver sees: the other collider and the contact normal.
        internal Collision2D(Collider2D other, Vector2 normal)
        {
            m_Collider = other;
            // A single contact carrying only a normal; Unity reports each contact point, with its
            // position, separation and other data.
            m_Contacts = new[] { new ContactPoint2D(normal) };
        }

        public Collider2D collider { get { return m_Collider; } }
        public GameObject gameObject { get { return m_Collider.gameObject; } }
        public Transform transform { get { return m_Collider.transform; } }
        public ContactPoint2D[] contacts { get { return (ContactPoint2D[])m_Contacts.Clone(); } }

        public int GetContacts(ContactPoint2D[] contacts)
        {
            int n = System.Math.Min(contacts.Length, m_Contacts.Length);
            System.Array.Copy(m_Contacts, contacts, n);
            return n;
        }
    }

    public struct RaycastHit2D
    {
        internal Collider2D collider;
        internal float distance;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        internal const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector2 gravity { internal get; set; } = new Vector2(0f, -9.81f);

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
                foreach (Component c in go.components)
                {
                    Collider2D col = c as Collider2D;
                    if (col != null && col.enabled && !col.destroyed) yield return col;
                }
            }
        }

        // Distance along the ray to the box, or -1 on a miss.
        static float Hit(Bounds b, Vector2 o, Vector2 d, float distance)
        {
            float tmin = 0f, tmax = distance;
            float[] origin = { o.x, o.y }, dir = { d.x, d.y };
            float[] min = { b.min.x, b.min.y }, max = { b.max.x, b.max.y };
            for (int i = 0; i < 2; i++)
            {
                if (System.Math.Abs(dir[i]) < 1e-8f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) return -1f;
                    continue;
                }
                float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tmin = System.Math.Max(tmin, t1);
                tmax = System.Math.Min(tmax, t2);
                if (tmin > tmax) return -1f;
            }
            return tmin;
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = direction.magnitude > 0f ? direction * (1f / direction.magnitude) : direction;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                if (b.Contains2D(origin)) continue;
                float t = Hit(b, origin, d, distance);
                if (t >= 0f) hits.Add(new RaycastHit2D { collider = c, distance = t });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : new RaycastHit2D();
        }

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers)
        {
            // The angle argument is ignored, so the box never turns; Unity rotates the box by that
            // angle.
            Bounds box = new Bounds(point, size);
            return Colliders(layerMask).Where(c => c.bounds.Overlaps2D(box)).ToArray();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Colliders(layerMask).Where(c =>
            {
                Bounds b = c.bounds;
                float dx = System.Math.Max(b.min.x - point.x, System.Math.Max(0f, point.x - b.max.x));
                float dy = System.Math.Max(b.min.y - point.y, System.Math.Max(0f, point.y - b.max.y));
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }
    }

    public class Collider : Component
    {
        internal Vector3 size = Vector3.one;

        internal Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        internal Vector3 velocity;
        internal float mass = 1f;
        bool m_Kinematic;

        public bool isKinematic { internal get { return m_Kinematic; } set { m_Kinematic = value; } }

        public void AddForce(Vector3 force)
        {
            if (!m_Kinematic) velocity = velocity + force * (Time.fixedDeltaTime / mass);
        }

        // Pushes the body away from the explosion, weaker with distance, none beyond the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float d = away.magnitude;
            // A zero radius gives no push to any body that is off the centre; Unity applies the
            // full force at any distance when the radius is zero.
            if (m_Kinematic || d > explosionRadius) return;
            float k = explosionRadius > 0f ? 1f - d / explosionRadius : 1f;
            velocity = velocity + away.normalized * (explosionForce * k / mass * Time.fixedDeltaTime);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity { internal get; set; } = new Vector3(0f, -9.81f, 0f);

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    Collider col = c as Collider;
                    if (col == null) continue;
                    Bounds b = col.bounds;
                    Vector3 p = new Vector3(System.Math.Max(b.min.x, System.Math.Min(position.x, b.max.x)),
                        System.Math.Max(b.min.y, System.Math.Min(position.y, b.max.y)),
                        System.Math.Max(b.min.z, System.Math.Min(position.z, b.max.z)));
                    if ((p - position).sqrMagnitude <= radius * radius) found.Add(col);
                }
            }
            return found.ToArray();
        }
    }
}
