// Stand-in for the Unity engine, written from what src/ calls: not Unity's code.
// Physics: a ray (Physics.Raycast) hits the nearest enabled box collider of an active object in
// the scene whose layer is in the mask (by default every layer but Ignore Raycast), not one it
// starts inside. A box is its object's transform (position, rotation, scale) around its size; the
// box is the only shape, as the game's collision meshes are art that a view file gives as boxes.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        // every collider made, the scene's and the prefabs' (which are not active)
        internal static readonly List<Collider> s_all = new List<Collider>();

        internal Collider() { s_all.Add(this); }

        public bool enabled { get; set; } = true;

        // The distance along the ray (origin and unit direction) to where it enters the shape, and
        // the shape's normal there.
        internal virtual bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Cast(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 o = transform.InverseTransformPoint(origin);
            Vector3 d = transform.InverseTransformPoint(origin + direction) - o;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, half = { size.x / 2f, size.y / 2f, size.z / 2f };
            float near = 0f, far = float.MaxValue, side = 0f;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (ds[i] == 0f)
                {
                    if (Mathf.Abs(os[i]) > half[i])
                    {
                        return false;
                    }
                    continue;
                }
                // the ray enters through the face it runs towards
                float way = ds[i] > 0f ? 1f : -1f;
                float enter = (-way * half[i] - os[i]) / ds[i];
                float leave = (way * half[i] - os[i]) / ds[i];
                if (enter > near)
                {
                    near = enter;
                    axis = i;
                    side = -way;
                }
                far = Mathf.Min(far, leave);
                if (near > far)
                {
                    return false;
                }
            }
            if (axis < 0)
            {
                return false;
            }
            distance = near;
            normal = transform.rotation * new Vector3(axis == 0 ? side : 0f, axis == 1 ? side : 0f, axis == 2 ? side : 0f);
            return true;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            float nearest = maxDistance;
            bool hit = false;
            Collider.s_all.RemoveAll(c => c.m_destroyed);
            foreach (Collider c in Collider.s_all)
            {
                if (c.enabled && c.gameObject != null && (layerMask & (1 << c.gameObject.layer)) != 0 && c.gameObject.activeInHierarchy
                    && c.Cast(origin, dir, out float distance, out Vector3 normal) && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo = new RaycastHit { point = origin + dir * distance, normal = normal, collider = c };
                    hit = true;
                }
            }
            return hit;
        }
    }
}
