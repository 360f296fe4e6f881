// Stand-in for the Unity engine's Transform and RectTransform (UnityEngine): hierarchy, positions and scales (rotation kept, not applied).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
        [NonSerialized] internal Vector3 m_LocalPosition;
        [NonSerialized] internal Quaternion m_LocalRotation = Quaternion.identity;
        [NonSerialized] internal Vector3 m_LocalScale = Vector3.one;

        internal virtual void CopyLocalsFrom(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalRotation = other.m_LocalRotation;
            m_LocalScale = other.m_LocalScale;
        }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent is not null)
                {
                    t = t.m_Parent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_Children[index];
        }

        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.m_GameObject.m_Name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next is null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t is not null; t = t.m_Parent)
            {
                if (t == (object)parent)
                {
                    return true;
                }
            }
            return false;
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == (object)m_Parent)
            {
                return;
            }
            if (parent is not null && parent.IsChildOf(this))
            {
                Debug.LogError("Cannot make a transform a child of itself or of one of its children.");
                return;
            }
            GameObject go = m_GameObject;
            bool wasLive = !go.m_IsAsset && go.activeInHierarchy;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;

            if (m_Parent is not null)
            {
                m_Parent.m_Children.Remove(this);
            }
            else
            {
                Engine.RemoveRoot(go);
            }
            m_Parent = parent;
            if (parent is not null)
            {
                parent.m_Children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                m_LocalScale = parent is null ? worldScale : Divide(worldScale, parent.lossyScale);
            }

            bool asset = parent is not null ? parent.m_GameObject.m_IsAsset : go.m_IsAsset;
            if (asset != go.m_IsAsset)
            {
                if (asset && wasLive)
                {
                    Engine.Deactivate(go);
                    wasLive = false;
                }
                Engine.SetAsset(go, asset);
            }
            if (parent is null)
            {
                Engine.AddRoot(go);
            }
            bool nowLive = !go.m_IsAsset && go.activeInHierarchy;
            if (!wasLive && nowLive)
            {
                Engine.Activate(go);
            }
            else if (wasLive && !nowLive)
            {
                Engine.Deactivate(go);
            }
        }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent is not null)
            {
                List<Transform> list = m_Parent.m_Children;
                list.Remove(this);
                list.Insert(Mathf.Clamp(index, 0, list.Count), this);
            }
            else if (Engine.roots.Remove(m_GameObject))
            {
                List<GameObject> list = Engine.roots;
                list.Insert(Mathf.Clamp(index, 0, list.Count), m_GameObject);
            }
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        // ---- positions, scales, rotations ----

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 position
        {
            get
            {
                if (m_Parent is null)
                {
                    return m_LocalPosition;
                }
                return m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
            }
            set
            {
                if (m_Parent is null)
                {
                    m_LocalPosition = value;
                    return;
                }
                m_LocalPosition = Divide(value - m_Parent.position, m_Parent.lossyScale);
            }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (m_Parent is null)
                {
                    return m_LocalScale;
                }
                return Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
            }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Quaternion rotation
        {
            get
            {
                if (m_Parent is null)
                {
                    return m_LocalRotation;
                }
                return m_Parent.rotation * m_LocalRotation;
            }
            set
            {
                if (m_Parent is null)
                {
                    m_LocalRotation = value;
                    return;
                }
                m_LocalRotation = Quaternion.Inverse(m_Parent.rotation) * value;
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public void Rotate(Vector3 eulers)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            return this.position + Vector3.Scale(lossyScale, position);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            return Divide(position - this.position, lossyScale);
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }

    public class RectTransform : Transform
    {
        [NonSerialized] internal Vector2 m_SizeDelta = new Vector2(100f, 100f);

        internal override void CopyLocalsFrom(Transform other)
        {
            base.CopyLocalsFrom(other);
            RectTransform rt = other as RectTransform;
            if (rt is not null)
            {
                m_SizeDelta = rt.m_SizeDelta;
            }
        }

        // Anchors are taken to meet at the parent's reference point, so the anchored position is the local one.
        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
