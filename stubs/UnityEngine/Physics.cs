// Stand-in for Unity's 2D and 3D physics queries over axis-aligned boxes centred on their
// transforms: only the members that the project's sources call. Nothing is simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal float Distance(Vector2 p)
        {
            Vector2 c = transform.position;
            return new Vector2(Math.Max(Math.Abs(p.x - c.x) - size.x / 2, 0), Math.Max(Math.Abs(p.y - c.y) - size.y / 2, 0)).magnitude;
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D[] OverlapPointAll(Vector2 point) => OverlapCircleAll(point, 0);

        /// <summary>The enabled boxes that contain or touch the circle.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Engine.Live<BoxCollider2D>().Where(c => c.enabled && c.Distance(point) <= radius).ToArray();

        public static void IgnoreCollision(Collider2D a, Collider2D b)
        {
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        public static bool GetIgnoreCollision(Collider2D a, Collider2D b) => ignored.Contains((a, b));

        internal static void Forget(Collider2D c) => ignored.RemoveWhere(p => p.Item1 == c || p.Item2 == c);
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal float Distance(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(Math.Max(Math.Abs(p.x - c.x) - size.x / 2, 0), Math.Max(Math.Abs(p.y - c.y) - size.y / 2, 0),
                Math.Max(Math.Abs(p.z - c.z) - size.z / 2, 0)).magnitude;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = Cast(ray, 0, maxDistance, layerMask).FirstOrDefault();
            return hitInfo.collider != null;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) => Cast(ray, 0, maxDistance, ~0);

        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance) => Cast(ray, radius, maxDistance, ~0);

        /// <summary>
        /// The boxes on the layers of layerMask that a sphere of radius meets moving along the ray
        /// within maxDistance, nearest first. The distance from the ray to a box is convex, so
        /// ternary search finds its least value and bisection the first contact before it.
        /// </summary>
        static RaycastHit[] Cast(Ray ray, float radius, float maxDistance, int layerMask)
        {
            const float Tolerance = 1e-4f;
            var hits = new List<RaycastHit>();
            foreach (var box in Engine.Live<BoxCollider>().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                float Gap(float t) => box.Distance(ray.origin + ray.direction * t) - radius - Tolerance;
                float lo = 0, hi = Math.Min(maxDistance, (box.transform.position - ray.origin).magnitude + box.size.magnitude / 2 + radius);
                for (int i = 0; i < 100; i++)
                {
                    float third = (hi - lo) / 3;
                    if (Gap(lo + third) <= Gap(hi - third)) hi -= third;
                    else lo += third;
                }
                if (Gap(lo) > 0) continue;
                float from = 0, to = lo;
                for (int i = 0; i < 100; i++)
                {
                    float mid = (from + to) / 2;
                    if (Gap(mid) > 0) from = mid;
                    else to = mid;
                }
                hits.Add(new RaycastHit { collider = box, distance = to });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }
}
