// Plain stand-in for the Unity engine's Transform: a child follows its parent's position; things
// turn only about z, and a turn is not handed down to children.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            set => localRotation = value;
        }

        public Vector3 up => localRotation * Vector3.up;

        public Vector3 right
        {
            set => localRotation = Quaternion.LookRotation(Vector3.forward, new Vector3(-value.y, value.x, 0));
        }

        /// <summary>
        /// Keeps the world position, as Unity's SetParent does.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Transform Find(string childName)
        {
            return children.FirstOrDefault(c => c.name == childName);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = new Quaternion(localRotation.angle + axis.z * angle);
        }

        internal IEnumerable<Transform> Hierarchy()
        {
            return new[] { this }.Concat(children.ToList().SelectMany(c => c.Hierarchy()));
        }
    }
}
