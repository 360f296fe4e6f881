// Stand-in for the Unity engine's Transform (UnityEngine): hierarchy, positions and scales (rotation kept, not applied).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
        [NonSerialized] internal Vector3 m_LocalPosition;
        [NonSerialized] internal Quaternion m_LocalRotation = Quaternion.identity;
        [NonSerialized] internal Vector3 m_LocalScale = Vector3.one;

        // ---- hierarchy ----

        public Transform parent
        {
            get { return m_Parent; }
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

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        // A prefab's object put under a scene object joins the scene.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            // Nothing stops a transform from being put under one of its own descendants here,
            // whereas Unity refuses that with an error and keeps the old parent.
            if (parent == (object)m_Parent)
            {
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

            // Unity does not allow reparenting a transform that lives in a prefab asset and logs
            // an error; this stub instead brings such an object into the running scene.
            if (go.m_IsAsset && parent is not null && !parent.m_GameObject.m_IsAsset)
            {
                Engine.AddToScene(go);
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

        public void SetAsLastSibling()
        {
            if (m_Parent is not null)
            {
                m_Parent.m_Children.Remove(this);
                m_Parent.m_Children.Add(this);
            }
            else if (Engine.roots.Remove(m_GameObject))
            {
                Engine.roots.Add(m_GameObject);
            }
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

        public Vector3 TransformPoint(Vector3 position)
        {
            return this.position + Vector3.Scale(lossyScale, position);
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }
}
