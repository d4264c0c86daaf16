// A plain stand-in for the Unity engine's physics: a ray test against sphere colliders, nothing more.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    // Centred on its object.
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);

        // The nearest collider of an active object along the ray; one that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var unit = Vector3.From(System.Numerics.Vector3.Normalize(direction.N));
            float nearest = maxDistance;
            // Only sphere colliders are tested, with the radius as set and the object's scale
            // ignored, unlike Unity, which tests every collider type and scales a sphere's radius
            // with its object.
            var spheres = Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<SphereCollider>()).Where(c => c != null);
            foreach (var sphere in spheres)
            {
                var offset = (origin - sphere.transform.position).N;
                float b = System.Numerics.Vector3.Dot(offset, unit.N);
                float c = offset.LengthSquared() - sphere.radius * sphere.radius;
                if (c <= 0 || b * b < c)
                {
                    continue;
                }
                float distance = -b - MathF.Sqrt(b * b - c);
                if (distance >= 0 && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { point = origin + unit * distance, collider = sphere };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
