// Stand-in for the Unity engine: box colliders, rigidbodies, raycasts, sphere casts and contact messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Every collider is a box: MeshCollider too takes a center and a size.
    /// </summary>
    public class Collider : Component
    {
        [field: SerializeField]
        public Vector3 center { get; set; }

        [field: SerializeField]
        public Vector3 size { get; set; } = Vector3.one;

        [field: SerializeField]
        public bool enabled { get; set; } = true;

        [field: SerializeField]
        public bool isTrigger { get; set; }

        internal bool IsLive => !isDestroyed && enabled && owner.activeInHierarchy && owner.InScene;

        internal override void OnAttach() => Runtime.Colliders.Add(this);

        internal override void OnDetach() => Runtime.Colliders.Remove(this);

        internal Bounds WorldBounds()
        {
            Vector3 half = size * 0.5f;
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
                Vector3 world = transform.TransformPoint(corner);
                min = Vector3.Min(min, world);
                max = Vector3.Max(max, world);
            }
            return new Bounds((min + max) * 0.5f, max - min);
        }

        internal bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, out float distance)
        {
            distance = 0f;
            Vector3 o = transform.InverseTransformPoint(origin);
            Vector3 d = transform.InverseTransformVector(direction);
            Vector3 half = new Vector3(MathF.Abs(size.x), MathF.Abs(size.y), MathF.Abs(size.z)) * 0.5f;
            Vector3 min = center - half;
            Vector3 max = center + half;
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                if (MathF.Abs(d[axis]) < 1E-12f)
                {
                    if (o[axis] < min[axis] || o[axis] > max[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (min[axis] - o[axis]) / d[axis];
                float t2 = (max[axis] - o[axis]) / d[axis];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
                if (near > far)
                {
                    return false;
                }
            }
            if (near < 0f || near > maxDistance)
            {
                return false;
            }
            distance = near;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class MeshCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        internal readonly HashSet<Collider> contacts = new HashSet<Collider>(ReferenceEqualityComparer.Instance);

        [field: SerializeField]
        public Vector3 velocity { get; set; }

        [field: SerializeField]
        public bool useGravity { get; set; } = true;

        internal bool IsMoving => !isDestroyed && !markedForDestroy && !owner.markedForDestroy && owner.activeInHierarchy && owner.InScene;

        internal override void OnAttach() => Runtime.Rigidbodies.Add(this);

        internal override void OnDetach() => Runtime.Rigidbodies.Remove(this);
    }

    public class Collision
    {
        internal Collision(Collider collider) => this.collider = collider;

        public Collider collider { get; }

        public GameObject gameObject => collider.gameObject;

        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        internal static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);

        public static Vector3 gravity { get; set; } = DefaultGravity;

        public static bool Raycast(Ray ray) => Raycast(ray.origin, ray.direction, out RaycastHit _, float.PositiveInfinity);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Vector3 unit = direction.normalized;
            if (unit.sqrMagnitude == 0f)
            {
                return false;
            }
            Collider nearest = null;
            float nearestDistance = maxDistance;
            foreach (Collider collider in Runtime.Colliders)
            {
                // Trigger colliders are skipped, whereas Unity's raycasts hit triggers under the
                // default queriesHitTriggers setting; there is also no layer mask here.
                if (collider.IsLive && !collider.isTrigger && collider.Raycast(origin, unit, nearestDistance, out float distance) && (nearest == null || distance < nearestDistance))
                {
                    nearest = collider;
                    nearestDistance = distance;
                }
            }
            if (nearest == null)
            {
                return false;
            }
            hitInfo = new RaycastHit { collider = nearest, point = origin + unit * nearestDistance, distance = nearestDistance };
            return true;
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction)
        {
            Vector3 unit = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider collider in Runtime.Colliders)
            {
                if (!collider.IsLive)
                {
                    continue;
                }
                // Each collider is tested by its world axis-aligned bounds, so a rotated box can
                // be hit in its empty corners, unlike Unity, which casts against the collider's
                // shape; triggers are included here.
                Bounds bounds = collider.WorldBounds();
                float t = ClosestApproach(origin, unit, bounds);
                if (DistanceSquared(origin + unit * t, bounds) <= radius * radius)
                {
                    hits.Add(new RaycastHit { collider = collider, point = origin + unit * t, distance = t });
                }
            }
            return hits.ToArray();
        }

        private static float ClosestApproach(Vector3 origin, Vector3 unit, Bounds bounds)
        {
            Vector3 min = bounds.min;
            Vector3 max = bounds.max;
            float high = 0f;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
                high = MathF.Max(high, Vector3.Dot(corner - origin, unit));
            }
            float low = 0f;
            for (int i = 0; i < 80; i++)
            {
                float a = low + (high - low) / 3f;
                float b = high - (high - low) / 3f;
                if (DistanceSquared(origin + unit * a, bounds) <= DistanceSquared(origin + unit * b, bounds))
                {
                    high = b;
                }
                else
                {
                    low = a;
                }
            }
            return (low + high) * 0.5f;
        }

        private static float DistanceSquared(Vector3 point, Bounds bounds)
        {
            Vector3 min = bounds.min;
            Vector3 max = bounds.max;
            float sum = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float excess = point[axis] < min[axis] ? min[axis] - point[axis] : point[axis] > max[axis] ? point[axis] - max[axis] : 0f;
                sum += excess * excess;
            }
            return sum;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Runtime.Rigidbodies.ToArray())
            {
                if (!body.IsMoving)
                {
                    continue;
                }
                if (body.useGravity)
                {
                    body.velocity += gravity * deltaTime;
                }
                // Bodies pass through colliders: nothing is resolved and velocity never changes on
                // impact, unlike Unity, where solid colliders block a rigidbody.
                body.transform.position += body.velocity * deltaTime;
                DetectContacts(body);
            }
        }

        private static void DetectContacts(Rigidbody body)
        {
            List<KeyValuePair<Collider, Bounds>> own = new List<KeyValuePair<Collider, Bounds>>();
            List<Collider> others = new List<Collider>();
            foreach (Collider collider in Runtime.Colliders)
            {
                if (!collider.IsLive)
                {
                    continue;
                }
                if (collider.transform.IsChildOf(body.transform))
                {
                    own.Add(new KeyValuePair<Collider, Bounds>(collider, collider.WorldBounds()));
                }
                else
                {
                    others.Add(collider);
                }
            }
            List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
            HashSet<Collider> touching = new HashSet<Collider>(ReferenceEqualityComparer.Instance);
            // If both sides have moving rigidbodies, each body's pass can send the pair its own
            // Enter messages in the same step, where Unity sends one per pair.
            foreach (Collider other in others)
            {
                Bounds otherBounds = other.WorldBounds();
                foreach (KeyValuePair<Collider, Bounds> mine in own)
                {
                    if (mine.Value.Intersects(otherBounds))
                    {
                        touching.Add(other);
                        if (!body.contacts.Contains(other))
                        {
                            entered.Add(new KeyValuePair<Collider, Collider>(mine.Key, other));
                        }
                        break;
                    }
                }
            }
            // Only Enter messages are produced; there are no Stay or Exit calls as Unity sends.
            body.contacts.Clear();
            body.contacts.UnionWith(touching);
            foreach (KeyValuePair<Collider, Collider> pair in entered)
            {
                if (!body.IsMoving)
                {
                    break;
                }
                Collider mine = pair.Key;
                Collider other = pair.Value;
                if (mine.isTrigger || other.isTrigger)
                {
                    Runtime.SendToObject(body.gameObject, "OnTriggerEnter", other);
                    Runtime.SendToObject(other.gameObject, "OnTriggerEnter", mine);
                }
                else
                {
                    Runtime.SendToObject(body.gameObject, "OnCollisionEnter", new Collision(other));
                    Runtime.SendToObject(other.gameObject, "OnCollisionEnter", new Collision(mine));
                }
            }
        }
    }
}
