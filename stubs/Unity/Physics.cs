// Stand-in for the Unity engine (not the engine): the camera, box colliders and a raycast against them.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary> The first active camera tagged MainCamera. </summary>
        public static Camera main
        {
            get
            {
                return Engine.SceneObjects
                    .Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>())
                    .FirstOrDefault(c => c != null);
            }
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;

        /// <summary> The distance along the ray to where it enters, if it does from outside. </summary>
        internal abstract bool Intersect(Ray ray, out float distance);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool Intersect(Ray ray, out float distance)
        {
            Quaternion toLocal = Quaternion.Inverse(transform.rotation);
            Vector3 origin = toLocal * (ray.origin - transform.position) - center;
            Vector3 direction = toLocal * ray.direction;

            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { direction.x, direction.y, direction.z };
            float[] half = { size.x / 2f, size.y / 2f, size.z / 2f };

            for (int axis = 0; axis < 3; axis++)
            {
                if (MathF.Abs(d[axis]) < 1e-8f)
                {
                    if (MathF.Abs(o[axis]) > half[axis])
                    {
                        distance = 0;
                        return false;
                    }
                    continue;
                }

                float t1 = (-half[axis] - o[axis]) / d[axis];
                float t2 = (half[axis] - o[axis]) / d[axis];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }

            distance = near;
            return near <= far && near >= 0f;
        }
    }

    public static class Physics
    {
        /// <summary> The nearest enabled collider of an active object that the ray enters. </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            float nearest = float.PositiveInfinity;

            foreach (GameObject gameObject in Engine.SceneObjects.Where(o => o.activeInHierarchy))
            {
                // Only the first collider on each object is tested, whereas Unity tests every
                // collider.
                Collider collider = gameObject.GetComponent<Collider>();

                if (collider != null && collider.enabled && collider.Intersect(ray, out float distance) && distance < nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { transform = gameObject.transform, distance = distance };
                }
            }

            return hitInfo.transform != null;
        }
    }
}
