// Stand-in for the engine's physics, boxes only: bodies with gravity and forces, box colliders,
// contact and trigger messages, push-out from still colliders, raycasts and the hinge joint.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic;
        internal Vector3? moveTo;
        internal Vector3 pushed, turned;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void MovePosition(Vector3 target) => moveTo = target;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // Force mode scales by a fixed 0.02 step whatever dt Step is given, where Unity uses
            // Time.fixedDeltaTime.
            pushed += mode == ForceMode.Force ? force * 0.02f / mass : mode == ForceMode.Impulse ? force / mass : force;
        }

        // Also turns the body by the torque (point - position) x force, inertia 1.
        public void AddForceAtPosition(Vector3 force, Vector3 point, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            Vector3 torque = Vector3.Cross(point - position, force);
            turned += mode == ForceMode.Force ? torque * 0.02f : torque;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal Rigidbody body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // The world box that holds the rotated box.
        public override Bounds bounds
        {
            get
            {
                Quaternion r = transform.rotation;
                Vector3 h = size / 2, e = Vector3.zero;
                foreach (var axis in new[] { Vector3.right, Vector3.up, Vector3.forward })
                {
                    // The size is not multiplied by any transform scale, unlike Unity's
                    // BoxCollider, whose bounds grow with the lossy scale.
                    Vector3 a = r * axis * Vector3.Dot(h, axis);
                    e += new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
                }
                return new Bounds(transform.position + r * center, e * 2);
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Rigidbody rigidbody;
    }

    /// <summary>
    /// Holds the body at a fixed offset in the connected body's frame with zero velocity, so it
    /// cannot swing, while Unity's hinge lets the body rotate about the joint axis through its
    /// anchor.
    /// </summary>
    public class HingeJoint : Component
    {
        public Rigidbody connectedBody;
        internal Vector3? offset;
    }

    // What a ray hit: the scripts only pass it, so it holds nothing.
    public struct RaycastHit
    {
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        static IEnumerable<GameObject> Live => Engine.Objects.Where(g => g.activeInHierarchy);

        internal static void Step(float dt)
        {
            foreach (var rb in Live.SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (rb.moveTo is Vector3 to) rb.position = to;
                rb.moveTo = null;
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                rb.velocity += rb.pushed;
                rb.angularVelocity += rb.turned;
                rb.pushed = rb.turned = Vector3.zero;
                rb.position += rb.velocity * dt;
                // No angular drag slows the spin, where Unity's Rigidbody defaults to an angular
                // drag of 0.05.
                float w = rb.angularVelocity.magnitude;
                if (w > 0) rb.transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
            }
            foreach (var joint in Live.SelectMany(g => g.components.OfType<HingeJoint>()).ToList())
            {
                Rigidbody other = joint.connectedBody, rb = joint.GetComponent<Rigidbody>();
                if (!other || !rb) continue;
                joint.offset ??= Quaternion.Inverse(other.transform.rotation) * (rb.position - other.position);
                rb.position = other.position + other.transform.rotation * joint.offset.Value;
                rb.velocity = Vector3.zero;
            }
            Contacts();
        }

        static void Contacts()
        {
            var colliders = Live.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.body, rb = b.body;
                    if (ra is null && rb is null || ReferenceEquals(ra, rb) || !a.enabled || !b.enabled) continue;
                    if (!Overlap(a.bounds, b.bounds, out Vector3 depth)) continue;
                    now.Add((a, b));
                    string phase = contacts.Contains((a, b)) ? "Stay" : "Enter";
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        bool movingA = ra && !ra.isKinematic, movingB = rb && !rb.isKinematic;
                        // Only a moving body against a still or kinematic one is pushed out; two
                        // moving bodies overlap with no response here, where Unity separates both,
                        // and two kinematic bodies still get OnCollision messages, which Unity
                        // does not send by default.
                        if (movingA && !movingB) PushOut(ra, a, b);
                        else if (movingB && !movingA) PushOut(rb, b, a);
                    }
                    Notify(a, b, phase);
                }
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
                if (a && b && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) Notify(a, b, "Exit");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static bool Overlap(Bounds a, Bounds b, out Vector3 depth)
        {
            depth = Vector3.zero;
            for (int k = 0; k < 3; k++)
            {
                depth[k] = Math.Min(a.max[k], b.max[k]) - Math.Max(a.min[k], b.min[k]);
                if (depth[k] <= 0) return false;
            }
            return true;
        }

        // Pushes the moving body out along the axis of least overlap and stops it on that axis.
        static void PushOut(Rigidbody rb, Collider moving, Collider still)
        {
            Bounds m = moving.bounds, s = still.bounds;
            if (!Overlap(m, s, out Vector3 depth)) return;
            int k = depth.x <= depth.y && depth.x <= depth.z ? 0 : depth.y <= depth.z ? 1 : 2;
            Vector3 shift = Vector3.zero, v = rb.velocity;
            shift[k] = m.center[k] < s.center[k] ? -depth[k] : depth[k];
            rb.position += shift;
            v[k] = 0;
            rb.velocity = v;
        }

        static void Notify(Collider a, Collider b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                object arg = trigger ? (object)other : new Collision { gameObject = other.gameObject, rigidbody = other.body };
                self.gameObject.Message((trigger ? "OnTrigger" : "OnCollision") + phase, arg);
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Raycast(origin, direction, out _, maxDistance);

        public static bool Raycast(Ray ray, float maxDistance, int layerMask) =>
            Raycast(ray.origin, ray.direction, out _, maxDistance, layerMask);

        // Whether the ray enters a box within maxDistance, triggers too; a box that holds the
        // origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~(1 << 2))
        {
            // hitInfo always stays empty, where Unity fills in the hit point, distance and
            // collider.
            hitInfo = default;
            Vector3 dir = direction.normalized;
            // Only BoxColliders are tested; colliders of other shapes are never hit here.
            foreach (var box in Live.Where(g => (layerMask & 1 << g.layer) != 0)
                .SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled))
            {
                Quaternion inv = Quaternion.Inverse(box.transform.rotation);
                Vector3 o = inv * (origin - (box.transform.position + box.transform.rotation * box.center)), d = inv * dir;
                float enter = float.MinValue, exit = float.MaxValue;
                for (int k = 0; k < 3; k++)
                {
                    float h = box.size[k] / 2;
                    if (Math.Abs(d[k]) < 1e-8f)
                    {
                        if (Math.Abs(o[k]) > h) exit = float.MinValue;
                        continue;
                    }
                    float t1 = (-h - o[k]) / d[k], t2 = (h - o[k]) / d[k];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && exit > 1e-3f && enter >= -1e-3f && enter <= maxDistance) return true;
            }
            return false;
        }
    }
}
