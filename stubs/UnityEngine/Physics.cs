// Stand-in for the Unity engine's plain physics (spheres, boxes, capsules; triggers, rays, gravity) and camera, written for this project (not Unity's code).
// It leaves out collisions between character controllers: units slide along solid objects but pass through one another.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { Component b = Body(); return b as Rigidbody; } }
        internal Vector3 a, b;       // the core: a point, a segment or (with axes) a box
        internal Vector3[] axes;     // box axes scaled to half extents
        internal float r;            // radius around the core

        internal virtual void Shape() { a = b = transform.position; r = 0; axes = null; }
        internal Component Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component c = (Component)t.gameObject.GetComponent<Rigidbody>() ?? t.gameObject.GetComponent<CharacterController>();
                if (c != null) return c;
            }
            return null;
        }
        internal Vector3 Closest(Vector3 p)
        {
            if (axes != null)
            {
                Vector3 d = p - a, q = a;
                foreach (Vector3 ax in axes)
                {
                    float h = ax.magnitude;
                    if (h > 0) q += ax / h * Mathf.Clamp(Vector3.Dot(d, ax / h), -h, h);
                }
                return q;
            }
            Vector3 s = b - a;
            float len = s.sqrMagnitude;
            return len < 1e-12f ? a : a + s * Mathf.Clamp01(Vector3.Dot(p - a, s) / len);
        }
        internal bool Contains(Vector3 p) { return (Closest(p) - p).magnitude <= r + 1e-5f; }
        internal Bounds Box()
        {
            Vector3 e = new Vector3(r, r, r);
            if (axes != null) foreach (Vector3 ax in axes) e += new Vector3(Mathf.Abs(ax.x), Mathf.Abs(ax.y), Mathf.Abs(ax.z));
            return new Bounds(Vector3.Min(a, b) - e, Vector3.Max(a, b) + e);
        }
        internal static bool Overlap(Collider x, Collider y)
        {
            Vector3 p = x.axes != null ? x.Closest(y.a) : (x.a + x.b) * 0.5f, q = p;
            for (int i = 0; i < 16; i++)
            {
                q = y.Closest(p);
                Vector3 np = x.Closest(q);
                if ((np - p).sqrMagnitude < 1e-10f) { p = np; break; }
                p = np;
            }
            return (p - q).magnitude <= x.r + y.r + 1e-5f;
        }
        // Distance along the ray to the surface, or -1.
        internal float Hit(Vector3 o, Vector3 d, out Vector3 normal)
        {
            normal = -d;
            if (axes != null)
            {
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float h = axes[i].magnitude;
                    if (h <= 0) continue;
                    Vector3 u = axes[i] / h;
                    float po = Vector3.Dot(o - a, u), pd = Vector3.Dot(d, u);
                    if (Mathf.Abs(pd) < 1e-9f) { if (Mathf.Abs(po) > h) return -1; continue; }
                    float t1 = (-h - po) / pd, t2 = (h - po) / pd;
                    Vector3 n = -u * Mathf.Sign(pd);
                    if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                    if (t1 > tmin) { tmin = t1; normal = n; }
                    tmax = Mathf.Min(tmax, t2);
                }
                return tmin <= tmax && tmin >= 0 ? tmin : -1;
            }
            float best = -1;
            Vector3 s = b - a;
            float sl = s.magnitude;
            if (sl > 1e-6f)
            {
                Vector3 u = s / sl, oc = o - a;
                Vector3 dp = d - u * Vector3.Dot(d, u), op = oc - u * Vector3.Dot(oc, u);
                float A = dp.sqrMagnitude, B = 2 * Vector3.Dot(dp, op), C = op.sqrMagnitude - r * r, disc = B * B - 4 * A * C;
                if (A > 1e-12f && disc >= 0)
                {
                    float t = (-B - Mathf.Sqrt(disc)) / (2 * A), along = Vector3.Dot(oc + d * t, u);
                    if (t >= 0 && along >= 0 && along <= sl) best = t;
                }
            }
            foreach (Vector3 c in new[] { a, b })
            {
                Vector3 oc = o - c;
                float B = Vector3.Dot(oc, d), C = oc.sqrMagnitude - r * r, disc = B * B - C;
                if (disc < 0) continue;
                float t = -B - Mathf.Sqrt(disc);
                if (t >= 0 && (best < 0 || t < best)) best = t;
            }
            if (best >= 0) { Vector3 p = o + d * best; normal = (p - Closest(p)).normalized; }
            return best;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
        internal override void Shape()
        {
            Vector3 s = transform.lossyScale;
            a = b = transform.TransformPoint(center);
            r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            axes = null;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
        internal override void Shape()
        {
            Vector3 s = transform.lossyScale;
            Quaternion q = transform.rotation;
            a = b = transform.TransformPoint(center);
            r = 0;
            axes = new[] { q * Vector3.right * Mathf.Abs(size.x * s.x * 0.5f), q * Vector3.up * Mathf.Abs(size.y * s.y * 0.5f), q * Vector3.forward * Mathf.Abs(size.z * s.z * 0.5f) };
        }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public Vector3 center;
        internal override void Shape()
        {
            Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
            r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
            Vector3 half = transform.up * Mathf.Max(0, height * Mathf.Abs(s.y) * 0.5f - r);
            a = c - half; b = c + half; axes = null;
        }
    }

    public class CharacterController : CapsuleCollider
    {
        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        public Vector3 velocity { get; private set; }
        /// <summary>
        /// slopeLimit is never read in this stub; Unity's controller will not walk up slopes
        /// steeper than it.
        /// </summary>
        public float slopeLimit = 45, stepOffset = 0.3f;
        public CharacterController() { height = 2; radius = 0.5f; }
        internal override void Shape()
        {
            base.Shape();
            Vector3 c = (a + b) * 0.5f, half = Vector3.up * ((b - a).magnitude * 0.5f);
            a = c - half; b = c + half;
        }

        // Moves by motion, sliding along the solid colliders in its way that it did not already touch (units, its own
        // parts and, lifted by stepOffset, the ground under it do not count), and stops at the non-trigger colliders below.
        public CollisionFlags Move(Vector3 motion)
        {
            collisionFlags = CollisionFlags.None;
            Vector3 side = new Vector3(motion.x, 0, motion.z);
            List<Collider> solids = Physics.Live().Where(c => !c.isTrigger && !(c.Body() is CharacterController)).ToList();
            Shape();
            a += Vector3.up * stepOffset; b += Vector3.up * stepOffset;
            solids.RemoveAll(c => Collider.Overlap(this, c));
            Collider block;
            for (int i = 0; side.sqrMagnitude > 0 && (block = solids.FirstOrDefault(c => Meets(c, side))) != null; i++)
            {
                collisionFlags = CollisionFlags.Sides;
                Vector3 core = (a + b) * 0.5f, n = core - block.Closest(core);
                n = new Vector3(n.x, 0, n.z).normalized;
                float into = Vector3.Dot(side, n);
                side = i < 2 && into < 0 ? side - n * into : Vector3.zero;
            }
            // motion.y is applied without a check, so the controller rises through ceilings and
            // CollisionFlags.Above is never set; Unity's Move stops at a ceiling and reports
            // Above.
            motion = side + Vector3.up * motion.y;
            transform.position += motion;
            velocity = motion / Mathf.Max(Time.deltaTime, 1e-6f);
            Shape();
            float bottom = a.y - r;
            Vector3 from = (a + b) * 0.5f + Vector3.up * Mathf.Max(0, -motion.y);
            isGrounded = false;
            RaycastHit hit;
            if (Physics.Cast(from, Vector3.down, out hit, from.y - bottom + 0.02f, -1, this, true))
            {
                if (hit.point.y >= bottom - 0.02f)
                {
                    transform.position += Vector3.up * (hit.point.y - bottom);
                    isGrounded = true;
                    collisionFlags |= CollisionFlags.Below;
                }
            }
            return collisionFlags;
        }
        bool Meets(Collider c, Vector3 shift)
        {
            a += shift; b += shift;
            bool meets = Collider.Overlap(this, c);
            a -= shift; b -= shift;
            return meets;
        }
        public bool SimpleMove(Vector3 speed)
        {
            // The y of speed is kept here, while Unity's SimpleMove ignores it.
            Move(speed * Time.deltaTime + Vector3.down * 9.81f * Time.deltaTime);
            return isGrounded;
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1, drag, angularDrag = 0.05f;
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.Force) velocity += force / mass * Time.fixedDeltaTime;
            else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
            else if (mode == ForceMode.Impulse) velocity += force / mass;
            else velocity += force;
        }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        /// <summary>
        /// Only gravity and drag move the body: angularVelocity is never applied and the body
        /// passes through solid colliders, where Unity's rigidbodies collide and turn.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity *= Mathf.Clamp01(1 - drag * dt);
            transform.position += velocity * dt;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public struct Bounds
    {
        public Vector3 min, max;
        public Bounds(Vector3 min, Vector3 max) { this.min = min; this.max = max; }
        public Vector3 center { get { return (min + max) * 0.5f; } }
        public Vector3 size { get { return max - min; } }
        public bool Intersects(Bounds o) { return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static List<Collider> colliders = new List<Collider>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { colliders.Clear(); touching.Clear(); }

        internal static List<Collider> Live()
        {
            colliders.RemoveAll(c => c.destroyed);
            var live = colliders.Where(c => c.enabled && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy).ToList();
            foreach (Collider c in live) c.Shape();
            return live;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Live().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && (c.Closest(position) - position).magnitude <= radius + c.r).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(origin, direction, out h, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(origin, direction, out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit h; return Raycast(origin, direction, out h, distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Cast(origin, direction, out hitInfo, distance, layerMask, null, false); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) { return Hits(origin, direction, distance, layerMask, null, false).ToArray(); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return RaycastAll(origin, direction, distance, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return RaycastAll(ray.origin, ray.direction, distance, layerMask); }
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { RaycastHit h; return Raycast(start, end - start, out h, (end - start).magnitude, layerMask); }

        internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask, Collider self, bool solidOnly)
        {
            hitInfo = default(RaycastHit);
            List<RaycastHit> hits = Hits(origin, direction, distance, layerMask, self, solidOnly);
            if (hits.Count == 0) return false;
            hitInfo = hits.OrderBy(h => h.distance).First();
            return true;
        }

        static List<RaycastHit> Hits(Vector3 origin, Vector3 direction, float distance, int layerMask, Collider self, bool solidOnly)
        {
            var hits = new List<RaycastHit>();
            if (direction.sqrMagnitude < 1e-12f) return hits;
            Vector3 d = direction.normalized;
            Component body = self == null ? null : self.Body();
            foreach (Collider c in Live())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0 || c.Contains(origin)) continue;
                if (solidOnly && (c.isTrigger || c is CharacterController || body != null && c.Body() == body)) continue;
                float t = c.Hit(origin, d, out Vector3 n);
                if (t >= 0 && t <= distance) hits.Add(new RaycastHit { collider = c, point = origin + d * t, normal = n, distance = t });
            }
            return hits;
        }

        internal static void Simulate(float dt)
        {
            foreach (GameObject g in Host.scene.ToArray())
                if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) if (c is Rigidbody rb && !rb.destroyed) rb.Integrate(dt);
            List<Collider> live = Live();
            var boxes = live.Select(c => c.Box()).ToArray();
            var bodies = live.Select(c => c.Body()).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    // Pairs with no trigger are skipped, so solid contacts raise no
                    // OnCollisionEnter, Stay or Exit messages, as they would in Unity; layers are
                    // not checked against a collision matrix either.
                    if (!live[i].isTrigger && !live[j].isTrigger || bodies[i] == null && bodies[j] == null || bodies[i] == bodies[j]) continue;
                    if (boxes[i].Intersects(boxes[j]) && Collider.Overlap(live[i], live[j])) now.Add((live[i], live[j]));
                }
            foreach (var p in now) Tell(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching)
                if (!now.Contains(p) && Object.Alive(p.Item1) && Object.Alive(p.Item2) && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy) Tell(p, "OnTriggerExit");
            touching = now;
        }

        static void Tell((Collider, Collider) p, string message)
        {
            Send(p.Item1, p.Item2, message);
            Send(p.Item2, p.Item1, message);
        }

        static void Send(Collider to, Collider other, string message)
        {
            if (!Object.Alive(to) || !Object.Alive(other) || !to.gameObject.activeInHierarchy) return;
            Host.Send(to.gameObject, message, other, true);
            Rigidbody rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != to.gameObject) Host.Send(rb.gameObject, message, other, true);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth;
        public bool orthographic;
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        float Scale(float z) { return orthographic ? Screen.height * 0.5f / orthographicSize : Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) / z; }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float s = Scale(l.z);
            return new Vector3(Screen.width * 0.5f + l.x * s, Screen.height * 0.5f + l.y * s, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 sp)
        {
            float s = Scale(sp.z);
            return transform.position + transform.rotation * new Vector3((sp.x - Screen.width * 0.5f) / s, (sp.y - Screen.height * 0.5f) / s, sp.z);
        }
        public Ray ScreenPointToRay(Vector3 sp)
        {
            if (orthographic)
            {
                float s = Scale(1);
                return new Ray(transform.position + transform.rotation * new Vector3((sp.x - Screen.width * 0.5f) / s, (sp.y - Screen.height * 0.5f) / s, nearClipPlane), transform.forward);
            }
            Vector3 near = ScreenToWorldPoint(new Vector3(sp.x, sp.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }
    }
}
