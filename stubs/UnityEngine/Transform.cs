// Stand-in for Unity's Transform: a hierarchy of local positions, rotations and scales, with the world
// values derived through the parents.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform p;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Write-only here; Unity also reads it back.
        /// </summary>
        public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Transform root => p is null ? this : p.root;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        // A new parent keeps the world position and rotation.
        public Transform parent
        {
            get => p;
            set
            {
                // Only position and rotation are kept; Unity's parent setter also changes
                // localScale to keep the world scale.
                Vector3 pos = position;
                Quaternion rot = rotation;
                p?.children.Remove(this);
                p = value;
                p?.children.Add(this);
                position = pos;
                rotation = rot;
            }
        }

        public Vector3 position
        {
            get => p is null ? localPosition : p.TransformPoint(localPosition);
            set => localPosition = p is null ? value : p.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => p is null ? localRotation : p.rotation * localRotation;
            set => localRotation = p is null ? value : Quaternion.Inverse(p.rotation) * value;
        }

        internal Vector3 TransformPoint(Vector3 v)
        {
            v = localRotation * Vector3.Scale(localScale, v) + localPosition;
            return p is null ? v : p.TransformPoint(v);
        }

        internal Vector3 InverseTransformPoint(Vector3 v)
        {
            if (!(p is null)) v = p.InverseTransformPoint(v);
            v = Quaternion.Inverse(localRotation) * (v - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string n in path.Split('/'))
                if ((t = t.children.Find(c => c.name == n)) is null) return null;
            return t;
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 f = (worldPosition - position).normalized;
            rotation = Quaternion.Euler(-MathF.Asin(f.y) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0f);
        }
    }
}
