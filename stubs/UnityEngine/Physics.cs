// Stand-in for the Unity engine: axis-aligned colliders, triggers, raycasts, rigidbodies and the nav mesh agent.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min { get { return center - size / 2; } }
        public Vector3 max { get { return center + size / 2; } }

        public bool Contains(Vector3 point)
        {
            return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y && point.z >= min.z && point.z <= max.z;
        }

        public bool Intersects(Bounds other)
        {
            return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y && min.z <= other.max.z && max.z >= other.min.z;
        }

        internal bool IntersectRay(Vector3 origin, Vector3 direction, out float distance)
        {
            float near = 0, far = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        internal static Vector3 Scaled(Vector3 size, Vector3 scale)
        {
            return new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box is centred on the transform and sized by localScale only, unlike Unity's box,
        /// which also applies its center offset, its rotation and the parents' scale.
        /// </summary>
        public override Bounds bounds
        {
            get { return new Bounds(transform.position, Scaled(size, transform.localScale)); }
        }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;

        public override Bounds bounds
        {
            get { return new Bounds(transform.position, Scaled(new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2), transform.localScale)); }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal Vector3? moveTo;

        public void MovePosition(Vector3 position)
        {
            moveTo = position;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest solid collider along the ray; one that holds the ray's start is left out.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            direction = direction.normalized;
            hitInfo = default;
            bool found = false;
            // Triggers are always skipped here, whereas Unity's Raycast hits them by default, and
            // there is no layer mask.
            foreach (Collider collider in Engine.Colliders().Where(c => !c.isTrigger))
            {
                Bounds bounds = collider.bounds;
                if (!bounds.Contains(origin) && bounds.IntersectRay(origin, direction, out float distance) && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo = new RaycastHit { collider = collider, point = origin + direction * distance, distance = distance };
                    found = true;
                }
            }
            return found;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool autoBraking = true;
        public Vector3 velocity;
        public Vector3 destination { get; private set; }
        bool hasPath;

        /// <summary>
        /// This always accepts the target and returns true, unlike Unity, which returns false when
        /// the destination cannot be requested.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        /// <summary>
        /// A straight line toward the destination at speed, facing the way it goes; there is no nav mesh.
        /// </summary>
        internal void Step()
        {
            Vector3 toTarget = destination - transform.position;
            if (!hasPath || toTarget.sqrMagnitude == 0 || Time.deltaTime == 0)
            {
                return;
            }
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            Vector3 flat = new Vector3(toTarget.x, 0, toTarget.z);
            if (flat.sqrMagnitude > 1e-6f && speed > 0)
            {
                // The agent faces the target at once, without the angular speed, acceleration or
                // autoBraking slowdown that Unity applies, and velocity is never updated.
                transform.rotation = Quaternion.LookRotation(flat);
            }
        }
    }
}
