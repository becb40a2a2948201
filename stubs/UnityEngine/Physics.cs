// Stand-in for Unity's physics queries (UnityEngine.Physics, Ray, RaycastHit, Collider, BoxCollider, LayerMask): ray casts against box colliders only.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 mOrigin;
        Vector3 mDirection;

        public Ray(Vector3 origin, Vector3 direction)
        {
            mOrigin = origin;
            mDirection = direction.normalized;
        }

        public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }
        public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }

        public Vector3 GetPoint(float distance)
        {
            return mOrigin + mDirection * distance;
        }

        public override string ToString()
        {
            return "Origin: " + mOrigin + ", Dir: " + mDirection;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        static float At(Vector3 v, int i)
        {
            return i == 0 ? v.x : (i == 1 ? v.y : v.z);
        }

        internal bool Cast(Ray ray, float maxDistance, out float distance)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            float tIn = float.NegativeInfinity;
            float tOut = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float lo = At(center, i) - At(size, i) * 0.5f;
                float hi = lo + At(size, i);
                float oi = At(o, i);
                float di = At(d, i);
                if (Mathf.Abs(di) < 1e-9f)
                {
                    if (oi < lo || oi > hi)
                    {
                        tOut = float.NegativeInfinity;
                    }
                    continue;
                }
                float t1 = (lo - oi) / di;
                float t2 = (hi - oi) / di;
                tIn = Mathf.Max(tIn, Mathf.Min(t1, t2));
                tOut = Mathf.Min(tOut, Mathf.Max(t1, t2));
            }
            distance = tIn;
            // As in Unity, a ray that starts inside the box does not hit it.
            return tIn >= 0f && tIn <= tOut && tIn <= maxDistance;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                float t;
                if (box.enabled && box.gameObject.activeInHierarchy && (layerMask & (1 << box.gameObject.layer)) != 0
                    && box.Cast(ray, maxDistance, out t) && (!found || t < hitInfo.distance))
                {
                    found = true;
                    hitInfo.distance = t;
                    hitInfo.point = ray.GetPoint(t);
                    hitInfo.collider = box;
                }
            }
            return found;
        }

        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(ray, out hit, maxDistance, layerMask);
        }
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        static Dictionary<string, int> userLayers = new Dictionary<string, int>();

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            int i = System.Array.IndexOf(builtIn, layerName);
            if (i >= 0)
            {
                return i;
            }
            if (!userLayers.TryGetValue(layerName, out i))
            {
                // Unlike Unity, which returns -1 for a name that is not a defined layer, this stub
                // gives each new name the next free layer from 8 upward (the first gets 8, the
                // next 9). It returns -1 only once 31 is taken, and Reset forgets these names.
                i = 8 + userLayers.Count;
                if (i > 31)
                {
                    return -1;
                }
                userLayers[layerName] = i;
            }
            return i;
        }

        public static void Reset()
        {
            userLayers.Clear();
        }
    }
}
