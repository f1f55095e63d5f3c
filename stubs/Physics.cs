// Stand-in for Unity's physics queries (Physics, Collider, RaycastHit) and bodies (Rigidbody, Collision).
// Colliders are spheres; queries compute from their positions. No motion or collision simulation: the host
// delivers contacts (OnTriggerEnter, OnCollisionEnter) as the engine would.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 worldCenter => transform.position + transform.rotation * center;
    }

    public class Collision
    {
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // A unit mass: a force acts over one physics step of 0.02 s, an impulse at once.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += force * (mode == ForceMode.Impulse ? 1 : 0.02f);
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders(int layerMask) => GameObject.sceneObjects
            .Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
            .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

        // The nearest sphere that the ray enters within maxDistance; a ray that starts inside a sphere does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            Vector3 dir = direction.normalized;
            foreach (Collider c in Colliders(layerMask))
            {
                Vector3 toCenter = c.worldCenter - origin;
                float along = Vector3.Dot(toCenter, dir);
                float gap = c.radius * c.radius - (Vector3.Dot(toCenter, toCenter) - along * along);
                if (toCenter.magnitude <= c.radius || gap < 0)
                    continue;
                float t = along - System.MathF.Sqrt(gap);
                if (t >= 0 && t <= maxDistance + 1e-3f && t < hitInfo.distance)
                {
                    hitInfo.distance = t;
                    hitInfo.point = origin + dir * t;
                    hitInfo.normal = (hitInfo.point - c.worldCenter).normalized;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = -1) =>
            Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1) =>
            Colliders(layerMask).Where(c => (c.worldCenter - position).magnitude <= radius + c.radius).ToArray();
    }
}
