// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy, local and world pose) and RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPositionValue = Vector3.zero;
        private Quaternion localRotationValue = Quaternion.identity;
        private Vector3 localScaleValue = Vector3.one;
        private Vector3 eulerHint;      // the angles last set, answered back while the rotation is unchanged
        private bool hasEulerHint;

        public Transform parent
        {
            get { return parentValue; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index outside 0 to childCount - 1 throws the list's ArgumentOutOfRangeException
            // here, while Unity throws its own "Transform child out of bounds" exception.
            return children[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentValue)
                return;
            for (Transform p = parent; p != null; p = p.parentValue)
            {
                if (p == this)
                {
                    Debug.LogError("Cannot make " + name + " a child of its own descendant.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            Attach(parent);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScale = parent == null ? worldScale : Divide(worldScale, parent.lossyScale);
            }
            Engine.Activate(gameObject);
        }

        // Re-parents keeping the local values; no life-cycle messages.
        internal void Attach(Transform parent)
        {
            if (parentValue != null)
                parentValue.children.Remove(this);
            parentValue = parent;
            if (parent != null)
                parent.children.Add(this);
        }

        internal void CopyLocal(Transform source)
        {
            localPositionValue = source.localPositionValue;
            localRotationValue = source.localRotationValue;
            localScaleValue = source.localScaleValue;
            eulerHint = source.eulerHint;
            hasEulerHint = source.hasEulerHint;
            var from = source as RectTransform;
            var to = this as RectTransform;
            if (from != null && to != null)
            {
                to.sizeDelta = from.sizeDelta;
            }
        }

        // Used when a RectTransform replaces this transform on its object.
        internal void TakeOver(Transform old)
        {
            CopyLocal(old);
            parentValue = old.parentValue;
            if (parentValue != null)
                parentValue.children[parentValue.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (Transform child in children)
                child.parentValue = this;
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set
            {
                localRotationValue = value;
                hasEulerHint = false;
            }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return hasEulerHint ? eulerHint : localRotationValue.eulerAngles; }
            set
            {
                localRotationValue = Quaternion.Euler(value);
                eulerHint = value;
                hasEulerHint = true;
            }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
            set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return parentValue == null ? localEulerAngles : rotation.eulerAngles; }
            set
            {
                if (parentValue == null)
                    localEulerAngles = value;
                else
                    rotation = Quaternion.Euler(value);
            }
        }

        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, point);
            return parentValue == null ? p : parentValue.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentValue == null ? point : parentValue.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(localRotationValue) * (p - localPositionValue), localScaleValue);
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude < 1e-12f)
                return;
            rotation = Quaternion.LookRotation(direction, worldUp);
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }
    }

    /// <summary>A UI transform: a rectangle of sizeDelta; anchoredPosition is the local x, y.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        /// <summary>
        /// Anchors and pivot are ignored here: anchoredPosition is always the local x and y, while
        /// in Unity it is the pivot's offset from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            // Here rect is always sizeDelta with no position; in Unity rect also has a position
            // set by the pivot, and its size adds the anchors' span of the parent to sizeDelta.
            get { return new Rect(sizeDelta.x, sizeDelta.y); }
        }
    }
}
