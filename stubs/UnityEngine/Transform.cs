// Stand-in for the Unity engine: Transform and RectTransform (local TRS, world values through the parent chain).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 localPositionValue;
        internal Quaternion localRotationValue = Quaternion.identity;
        internal Vector3 localScaleValue = Vector3.one;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value.normalized; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
            set { localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value.normalized; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale => parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue);

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 right => rotation * Vector3.right;

        public Vector3 up => rotation * Vector3.up;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.owner.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTransform))
            {
                return;
            }
            if (p != null && (p == this || p.IsChildOf(this)))
            {
                Debug.LogError("Cannot make '" + name + "' a child of itself or of one of its children.");
                return;
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            Detach();
            AttachTo(p);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                if (p != null)
                {
                    Vector3 parentScale = p.lossyScale;
                    localScaleValue = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
                }
                else
                {
                    localScaleValue = worldScale;
                }
            }
            Runtime.Sync(owner);
        }

        private static float Divide(float a, float b) => b == 0f ? a : a / b;

        internal void Detach()
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
                parentTransform = null;
            }
            else
            {
                Runtime.Roots.Remove(owner);
            }
        }

        internal void AttachTo(Transform p)
        {
            parentTransform = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            else if (!owner.isPrefabRoot)
            {
                Runtime.Roots.Add(owner);
            }
        }

        internal bool IsChildOf(Transform ancestor)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
            {
                if (ReferenceEquals(t, ancestor))
                {
                    return true;
                }
            }
            return false;
        }

        public void SetAsFirstSibling() => MoveSibling(true);

        public void SetAsLastSibling() => MoveSibling(false);

        private void MoveSibling(bool first)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
                parentTransform.children.Insert(first ? 0 : parentTransform.children.Count, this);
            }
            else if (Runtime.Roots.Remove(owner))
            {
                Runtime.Roots.Insert(first ? 0 : Runtime.Roots.Count, owner);
            }
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotationValue * Quaternion.Euler(eulers);

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(direction, Vector3.up);
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, p);
            return parentTransform == null ? q : parentTransform.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            Vector3 unrotated = Quaternion.Inverse(localRotationValue) * (q - localPositionValue);
            return new Vector3(unrotated.x / localScaleValue.x, unrotated.y / localScaleValue.y, unrotated.z / localScaleValue.z);
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public Vector3 TransformVector(Vector3 vector)
        {
            Vector3 v = localRotationValue * Vector3.Scale(localScaleValue, vector);
            return parentTransform == null ? v : parentTransform.TransformVector(v);
        }

        /// <summary>
        /// Internal in this stub, while Unity's Transform exposes InverseTransformVector publicly.
        /// </summary>
        internal Vector3 InverseTransformVector(Vector3 vector)
        {
            Vector3 v = parentTransform == null ? vector : parentTransform.InverseTransformVector(vector);
            Vector3 unrotated = Quaternion.Inverse(localRotationValue) * v;
            return new Vector3(unrotated.x / localScaleValue.x, unrotated.y / localScaleValue.y, unrotated.z / localScaleValue.z);
        }

        internal virtual void CopyLocalFrom(Transform source)
        {
            localPositionValue = source.localPositionValue;
            localRotationValue = source.localRotationValue;
            localScaleValue = source.localScaleValue;
        }
    }

    /// <summary>
    /// This stub has no anchors or offsets, unlike Unity. anchoredPosition is just the local
    /// position's x and y, while Unity measures it from the anchor reference point. sizeDelta is
    /// used as the full size of the rect, while in Unity it is the size relative to the anchors. So
    /// the two match Unity only when the anchors sit together at the parent's pivot.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPositionValue.x, localPositionValue.y); }
            set { localPositionValue = new Vector3(value.x, value.y, localPositionValue.z); }
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        internal void GetScreenRect(out Vector2 min, out Vector2 size)
        {
            Vector3 scale = lossyScale;
            size = new Vector2(sizeDelta.x * scale.x, sizeDelta.y * scale.y);
            Vector3 p = position;
            min = new Vector2(p.x - pivot.x * size.x, p.y - pivot.y * size.y);
        }

        internal override void CopyLocalFrom(Transform source)
        {
            base.CopyLocalFrom(source);
            if (source is RectTransform rect)
            {
                sizeDelta = rect.sizeDelta;
                pivot = rect.pivot;
            }
        }
    }
}
