// Stand-in for Unity's Transform and RectTransform: a local position, rotation and scale under a parent.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = value;
            if (value != null)
            {
                value.children.Add(this);
            }
            // Only the world position is kept; Unity's SetParent with worldPositionStays also
            // keeps world rotation and scale.
            if (worldPositionStays)
            {
                position = world;
            }
        }

        /// <summary>
        /// Not a Unity member: the new transform takes the old one's local values, children and
        /// place in the parent's list, and the old one keeps its parent link.
        /// </summary>
        internal void Replace(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            localRotation = old.localRotation;
            children = old.children;
            foreach (Transform child in children)
            {
                child.parentTransform = this;
            }
            if (old.parentTransform != null)
            {
                old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = this;
                parentTransform = old.parentTransform;
            }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
        }

        static float Divide(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Not linked to localPosition or anchors, unlike Unity, where setting it moves the
        /// transform.
        /// </summary>
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}
