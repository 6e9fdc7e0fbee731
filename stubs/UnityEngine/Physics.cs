// Engine stand-in: colliders, bodies and a simple physics step. No simulation: world bounds that overlap
// send the trigger, collision and controller messages, and rays are tested against those bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual (Vector3 min, Vector3 max) Bounds(Vector3 center, Vector3 half)
        {
            Vector3 c = transform.TransformPoint(center), min = c, max = c;
            for (int i = 0; i < 8; i++)
            {
                var corner = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z));
                min = new Vector3(Math.Min(min.x, corner.x), Math.Min(min.y, corner.y), Math.Min(min.z, corner.z));
                max = new Vector3(Math.Max(max.x, corner.x), Math.Max(max.y, corner.y), Math.Max(max.z, corner.z));
            }
            return (min, max);
        }
        internal virtual (Vector3 min, Vector3 max) WorldBounds() => Bounds(Vector3.zero, Vector3.one * 0.5f);
        internal bool Active => enabled && !destroyed && gameObject.activeInHierarchy;
        internal Component Body => (Component)GetComponentInParent<Rigidbody>() ?? GetComponent<CharacterController>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override (Vector3 min, Vector3 max) WorldBounds() => Bounds(center, size / 2);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        /// <summary>
        /// The bounds are the cube around the sphere, so contacts are reported near its corners,
        /// where Unity's sphere test would find none.
        /// </summary>
        internal override (Vector3 min, Vector3 max) WorldBounds()
        {
            Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
            Vector3 r = Vector3.one * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return (c - r, c + r);
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;
        // Set by the host: the stand-in has no ground to stand on.
        public bool isGrounded;
        /// <summary>
        /// The motion is applied with no collision test, no sliding and no return value, unlike
        /// Unity, whose Move stops at colliders and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
        internal override (Vector3 min, Vector3 max) WorldBounds() => Bounds(center, new Vector3(radius, height / 2, radius));
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
        FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public float mass = 1;
        public Vector3 velocity, angularVelocity;
        public RigidbodyConstraints constraints;
        public Vector3 position => transform.position;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float per = mode == ForceMode.Force || mode == ForceMode.Impulse ? 1 / mass : 1;
            float dt = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.deltaTime : 1;
            velocity += force * per * dt;
        }
        public void AddRelativeForce(float x, float y, float z) => AddForce(transform.TransformDirection(new Vector3(x, y, z)));
        /// <summary>
        /// The transform moves at once, unlike Unity, which applies MovePosition during the next
        /// physics update.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public ContactPoint[] contacts { get; internal set; }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Active).ToList();

        // One fixed step: pairs whose bounds overlap, at least one of them on a body, not both on the same body.
        internal static void Step()
        {
            var all = Colliders();
            var bounds = all.ToDictionary(c => c, c => c.WorldBounds());
            var bodies = all.ToDictionary(c => c, c => c.Body);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Component ba = bodies[a], bb = bodies[b];
                    // A kinematic Rigidbody counts as a body here, so it can collide with a
                    // collider that has no body, unlike Unity, which sends no collision messages
                    // for that pair.
                    if (a.gameObject == b.gameObject || (ba == null && bb == null) || ba == bb) continue;
                    var (amin, amax) = bounds[a];
                    var (bmin, bmax) = bounds[b];
                    if (amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z)
                        now.Add((a, b));
                }
            var events = new List<Action>();
            foreach (var (a, b) in now)
            {
                string phase = contacts.Contains((a, b)) ? "Stay" : "Enter";
                if (a.isTrigger || b.isTrigger) events.Add(() => { Deliver(a, "OnTrigger" + phase, b); Deliver(b, "OnTrigger" + phase, a); });
                else events.Add(() => { Collide("OnCollision" + phase, a, b, bounds); Collide("OnCollision" + phase, b, a, bounds); });
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && p.Item1.Active && p.Item2.Active))
            {
                if (a.isTrigger || b.isTrigger) events.Add(() => { Deliver(a, "OnTriggerExit", b); Deliver(b, "OnTriggerExit", a); });
                else events.Add(() => { Collide("OnCollisionExit", a, b, bounds); Collide("OnCollisionExit", b, a, bounds); });
            }
            contacts.Clear();
            contacts.UnionWith(now);
            foreach (var e in events) e();
        }

        static void Deliver(Collider to, string message, object arg)
        {
            if (to.destroyed) return;
            foreach (var mb in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Send(mb, message, arg);
        }

        static (Vector3 point, Vector3 normal) Contact(Collider to, Collider other, Dictionary<Collider, (Vector3 min, Vector3 max)> bounds)
        {
            var (amin, amax) = bounds[to];
            var (bmin, bmax) = bounds[other];
            Vector3 lo = new Vector3(Math.Max(amin.x, bmin.x), Math.Max(amin.y, bmin.y), Math.Max(amin.z, bmin.z));
            Vector3 hi = new Vector3(Math.Min(amax.x, bmax.x), Math.Min(amax.y, bmax.y), Math.Min(amax.z, bmax.z));
            Vector3 d = (amin + amax) / 2 - (bmin + bmax) / 2, depth = hi - lo, n;
            if (depth.x <= depth.y && depth.x <= depth.z) n = new Vector3(Math.Sign(d.x) == 0 ? 1 : Math.Sign(d.x), 0, 0);
            else if (depth.y <= depth.z) n = new Vector3(0, Math.Sign(d.y) == 0 ? 1 : Math.Sign(d.y), 0);
            else n = new Vector3(0, 0, Math.Sign(d.z) == 0 ? 1 : Math.Sign(d.z));
            return ((lo + hi) / 2, n);
        }

        // A character controller gets OnControllerColliderHit while it touches a solid collider; the other side
        // gets the collision messages.
        static void Collide(string message, Collider to, Collider other, Dictionary<Collider, (Vector3 min, Vector3 max)> bounds)
        {
            var (p, n) = Contact(to, other, bounds);
            if (!(to is CharacterController))
                Deliver(to, message, new Collision { collider = other, contacts = new[] { new ContactPoint { point = p, normal = n } } });
            else if (!message.EndsWith("Exit"))
                Deliver(to, "OnControllerColliderHit", new ControllerColliderHit { collider = other, point = p, normal = n });
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (var c in Colliders())
            {
                var (min, max) = c.WorldBounds();
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y && origin.z >= min.z && origin.z <= max.z) continue;
                float tmin = 0, tmax = float.PositiveInfinity;
                Vector3 normal = Vector3.zero;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                    float d = axis == 0 ? dir.x : axis == 1 ? dir.y : dir.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tmin)
                    {
                        tmin = t1;
                        normal = axis == 0 ? new Vector3(-Math.Sign(d), 0, 0) : axis == 1 ? new Vector3(0, -Math.Sign(d), 0) : new Vector3(0, 0, -Math.Sign(d));
                    }
                    tmax = Math.Min(tmax, t2);
                    miss = tmin > tmax;
                }
                if (miss || tmin >= best) continue;
                best = tmin;
                hitInfo = new RaycastHit { collider = c, point = origin + dir * tmin, normal = normal, distance = tmin };
            }
            return hitInfo.collider != null;
        }
    }
}
