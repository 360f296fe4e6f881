// Stand-in for the Unity engine's GameObject (UnityEngine), enough for this game to run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal readonly Transform m_Transform = new Transform();
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_IsAsset;
        [NonSerialized] internal bool m_Removed;
        [NonSerialized] internal int m_Layer;
        [NonSerialized] internal string m_Tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
            Engine.PutInScene(this);
        }

        // Made outside the scene (a prefab asset, or a copy being built by Instantiate): not found by Find*,
        // no life-cycle calls.
        internal GameObject(string name, bool asset)
        {
            m_Name = name;
            m_IsAsset = asset;
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer
        {
            get { return m_Layer; }
            // Any int is stored here, whereas Unity only accepts layers 0 to 31 and logs an error
            // otherwise.
            set { m_Layer = value; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted here, whereas Unity throws when the tag isn't defined in the
            // Tag Manager.
            set { m_Tag = value; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t is not null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            if (m_IsAsset)
            {
                return;
            }
            bool nowActive = activeInHierarchy;
            if (!wasActive && nowActive)
            {
                Engine.Activate(this);
            }
            else if (wasActive && !nowActive)
            {
                Engine.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// RequireComponent dependencies are not added and DisallowMultipleComponent is not checked
        /// here, unlike Unity's AddComponent.
        /// </summary>
        internal Component AddComponent(Type componentType)
        {
            Component c = (Component)CreateInstance(componentType);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (!m_IsAsset)
            {
                Register(c);
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb is not null && activeInHierarchy)
                {
                    Engine.ActivateComponent(mb);
                }
            }
            return c;
        }

        public T GetComponent<T>()
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (c is T && !c.m_Destroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            CollectComponents(result);
            return result.ToArray();
        }

        private void CollectComponents<T>(List<T> result)
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (c is T && !c.m_Destroyed)
                {
                    result.Add((T)(object)c);
                }
            }
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                CollectInChildren(result, includeInactive);
            }
            return result.ToArray();
        }

        private void CollectInChildren<T>(List<T> result, bool includeInactive)
        {
            CollectComponents(result);
            List<Transform> children = m_Transform.m_Children;
            for (int i = 0; i < children.Count; i++)
            {
                GameObject child = children[i].m_GameObject;
                if (includeInactive || child.m_ActiveSelf)
                {
                    child.CollectInChildren(result, includeInactive);
                }
            }
        }
    }
}
