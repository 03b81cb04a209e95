// Stand-in for the Unity engine (not Unity's code): ray casts against axis-aligned box colliders.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled BoxCollider on an active object whose box (position ± size / 2) the ray
        /// crosses within maxDistance.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float nearest = maxDistance;
            var colliders = EngineLoop.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<BoxCollider>());
            foreach (var box in colliders.Where(c => c.enabled))
            {
                float near = 0f, far = nearest;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float low = box.transform.position[i] - box.size[i] / 2f;
                    float high = box.transform.position[i] + box.size[i] / 2f;
                    if (direction[i] == 0f)
                    {
                        if (origin[i] < low || origin[i] > high) near = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far)
                {
                    nearest = near;
                    hit.transform = box.transform;
                }
            }
            return hit.transform != null;
        }
    }
}
