// Stand-in for Unity's physics: rigidbodies move by their velocity with drag and gravity over a flat floor at the level's
// ground height; colliders overlap by their bounds; trigger and collision messages follow from the overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        /// <summary>The height of the level's ground: the host sets it when it lays a level out.</summary>
        public static float FloorHeight = 0f;
        public const int DefaultRaycastLayers = -5;

        internal static void Simulate(float dt)
        {
            var live = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
            foreach (var body in Object.FindObjectsOfType<Rigidbody>()) body.Move(dt);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    var a = live[i]; var b = live[j];
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (a.attachedRigidbody == b.attachedRigidbody) continue;
                    // Overlap is tested on axis-aligned bounds, so a sphere or a rotated box
                    // touches others as its enclosing box; Unity tests each collider's real shape.
                    if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            foreach (var pair in now.Where(p => !touching.Contains(p))) Notify(pair, "Enter");
            // Only Enter and Exit are sent here; Unity also sends OnTriggerStay and
            // OnCollisionStay on each physics step while a pair keeps touching.
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2)) Notify(pair, "Exit");
            touching = now;
        }

        static void Notify((Collider a, Collider b) pair, string phase)
        {
            if (pair.a.isTrigger || pair.b.isTrigger)
            {
                pair.a.gameObject.SendMessage("OnTrigger" + phase, pair.b, SendMessageOptions.DontRequireReceiver);
                if (pair.b) pair.b.gameObject.SendMessage("OnTrigger" + phase, pair.a, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                pair.a.gameObject.SendMessage("OnCollision" + phase, new Collision(pair.b), SendMessageOptions.DontRequireReceiver);
                if (pair.b) pair.b.gameObject.SendMessage("OnCollision" + phase, new Collision(pair.a), SendMessageOptions.DontRequireReceiver);
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hit = default;
            var dir = direction.normalized;
            float best = maxDistance;
            foreach (var c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0))
            {
                var b = c.bounds;
                float tMin = 0f, tMax = best;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = origin[axis], d = dir[axis], lo = b.min[axis], hi = b.max[axis];
                    if (Math.Abs(d) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    tMin = Math.Max(tMin, Math.Min(t1, t2));
                    tMax = Math.Min(tMax, Math.Max(t1, t2));
                    miss = tMin > tMax;
                }
                // A ray that starts inside a box keeps tMin at 0 and hits at distance 0; Unity's
                // Raycast does not detect a collider that contains the ray's origin.
                if (miss || tMin >= best) continue;
                best = tMin;
                // The normal is always the reversed ray direction; Unity reports the surface
                // normal of the face that was hit.
                hit = new RaycastHit { point = origin + dir * tMin, distance = tMin, collider = c, normal = -dir };
            }
            return hit.collider != null;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
    }

    public class Collision
    {
        public Collider collider { get; }
        public Collision(Collider other) { collider = other; }
    }

    public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag;
        public bool useGravity = true, isKinematic;
        /// <summary>The radius the body keeps above the floor (a ball's size).</summary>
        public float FloorOffset = 0.1f;
        bool sleeping;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }

        internal void Move(float dt)
        {
            if (isKinematic || sleeping || !gameObject.activeInHierarchy) return;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity *= Math.Max(0f, 1f - drag * dt);
            var p = transform.position + velocity * dt;
            if (p.y < Physics.FloorHeight + FloorOffset && useGravity)
            {
                p.y = Physics.FloorHeight + FloorOffset;
                velocity = new Vector3(velocity.x, 0f, velocity.z);
            }
            transform.position = p;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)))));
            }
        }
    }
}
