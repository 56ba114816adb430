// Plain stand-in for the engine, not the engine: axis-aligned boxes, a ray test and falling bodies.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box at the transform's position plus center, sized localScale times size.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 Min => transform.position + center - Half;
        internal Vector3 Max => transform.position + center + Half;
        private Vector3 Half => Vector3.Scale(transform.localScale, size) * 0.5f;

        internal bool Overlaps(Collider other)
        {
            Vector3 min = Min, max = Max, otherMin = other.Min, otherMax = other.Max;
            return min.x < otherMax.x && otherMin.x < max.x &&
                min.y < otherMax.y && otherMin.y < max.y &&
                min.z < otherMax.z && otherMin.z < max.z;
        }

        /// <summary>Distance along the ray to where it enters the box; null when it misses or starts inside.</summary>
        internal float? Entry(Ray ray)
        {
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { Min.x, Min.y, Min.z }, max = { Max.x, Max.y, Max.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] <= min[i] || o[i] >= max[i]) return null;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                exit = System.Math.Min(exit, System.Math.Max(t1, t2));
            }
            return enter > 0 && enter <= exit ? enter : (float?)null;
        }
    }

    public enum ForceMode { VelocityChange }

    /// <summary>Falls under Physics.gravity and lands on the top of solid colliders; no friction, rotation or side collisions.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;

        internal void Step(float dt, IEnumerable<Collider> solids)
        {
            velocity += Physics.gravity * dt;
            transform.position += velocity * dt;
            Collider body = gameObject.components.OfType<Collider>().FirstOrDefault(c => !c.isTrigger);
            if (body == null || velocity.y > 0) return;
            float bottom = body.Min.y, middle = (body.Min.y + body.Max.y) / 2;
            // A solid whose top lies between the body's bottom and its middle carries it.
            float? top = solids.Where(s => s.gameObject != gameObject && s.Max.y > bottom && s.Max.y <= middle &&
                    s.Min.x < body.Max.x && body.Min.x < s.Max.x && s.Min.z < body.Max.z && body.Min.z < s.Max.z)
                .Select(s => (float?)s.Max.y).Max();
            if (top == null) return;
            transform.position += new Vector3(0, top.Value - bottom, 0);
            velocity.y = 0;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>The nearest collider, triggers included, that the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                float? distance = collider.Entry(ray);
                if (distance <= nearest)
                {
                    nearest = distance.Value;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
