// Stand-in for the Unity engine's Transform: the parent and child tree with local and world position and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// World position is the parent's position plus the parent's lossy scale times the local
    /// position; rotation is kept but not applied to positions.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Moves this under p (or to the roots), keeping the world position.</summary>
        public void SetParent(Transform p)
        {
            // Only the world position survives reparenting here; local rotation and scale are left
            // as they were, whereas Unity's SetParent also keeps world rotation and scale.
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = world;
            if (p != null && p.gameObject.activeInHierarchy)
            {
                EngineHost.Wake(gameObject);
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                {
                    return localPosition;
                }
                Vector3 s = parentTransform.lossyScale;
                return parentTransform.position + new Vector3(s.x * localPosition.x, s.y * localPosition.y, s.z * localPosition.z);
            }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 s = parentTransform.lossyScale;
                Vector3 d = value - parentTransform.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get
            {
                Vector3 p = parentTransform == null ? new Vector3(0, 0, 0) : parentTransform.rotation.eulerAngles;
                Vector3 e = localRotation.eulerAngles;
                // Adds Euler angles axis by axis, where Unity multiplies the parent rotation by
                // the local one; these agree for turns about z alone.
                return Quaternion.Euler(p.x + e.x, p.y + e.y, p.z + e.z);
            }
            set
            {
                Vector3 p = parentTransform == null ? new Vector3(0, 0, 0) : parentTransform.rotation.eulerAngles;
                Vector3 e = value.eulerAngles;
                localRotation = Quaternion.Euler(e.x - p.x, e.y - p.y, e.z - p.z);
            }
        }
    }
}
