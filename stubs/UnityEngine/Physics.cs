// Stand-in for Unity's physics: colliders and rigidbodies as plain components, the raycast against box
// colliders, and the collisions that the host reports through Engine.Collide.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public struct LayerMask
    {
        public int value;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider thisCollider;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
        public Transform transform => gameObject.transform;
        /// <summary>
        /// The first Collider on the struck object, not necessarily the one that was hit, as it is
        /// in Unity.
        /// </summary>
        public Collider collider => gameObject.GetComponent<Collider>();
    }

    public static class Physics
    {
        // The nearest box collider of an active object on a layer of the mask that the ray enters.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool found = false;
            float best = maxDistance;
            // Only box colliders are tested, while Unity's raycast also hits spheres, capsules and
            // meshes.
            foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy && (layerMask >> g.layer & 1) != 0))
                foreach (BoxCollider box in g.comps.OfType<BoxCollider>())
                {
                    Vector3 o = g.transform.InverseTransformPoint(origin);
                    Vector3 d = g.transform.InverseTransformPoint(origin + direction) - o;
                    float enter = 0f, exit = float.PositiveInfinity;
                    int face = -1;
                    for (int i = 0; i < 3; i++)
                    {
                        float min = box.center[i] - box.size[i] / 2f, max = box.center[i] + box.size[i] / 2f;
                        if (d[i] == 0f)
                        {
                            if (o[i] < min || o[i] > max) exit = -1f;
                            continue;
                        }
                        float t1 = (min - o[i]) / d[i], t2 = (max - o[i]) / d[i];
                        if (Math.Min(t1, t2) > enter)
                        {
                            enter = Math.Min(t1, t2);
                            face = i;
                        }
                        exit = Math.Min(exit, Math.Max(t1, t2));
                    }
                    float distance = enter * direction.magnitude;
                    if (face < 0 || enter > exit || distance > best) continue;
                    found = true;
                    best = distance;
                    float[] n = new float[3];
                    n[face] = d[face] > 0f ? -1f : 1f;
                    hitInfo.point = origin + direction * enter;
                    hitInfo.normal = (g.transform.rotation * new Vector3(n[0], n[1], n[2])).normalized;
                }
            return found;
        }
    }
}
