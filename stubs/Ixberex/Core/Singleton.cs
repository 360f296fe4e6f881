// Working replacement of the Ixberex framework's singletons (plain and MonoBehaviour), written from their callers.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Ixberex
{
    /// <summary>
    /// Plain singleton: created on first use (non-public constructors allowed), then OnSingletonInit.
    /// </summary>
    public class TSingleton<T> where T : TSingleton<T>
    {
        private static T s_Instance;

        public static T S
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = (T)Activator.CreateInstance(typeof(T), true);
                    s_Instance.OnSingletonInit();
                }
                return s_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }
    }

    /// <summary>
    /// Path ("Root/Child") of the object a TMonoSingleton creates when none is in the scene.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class TMonoSingletonAttribute : Attribute
    {
        private string m_Path;

        public TMonoSingletonAttribute(string path)
        {
            m_Path = path;
        }

        public string path
        {
            get { return m_Path; }
        }
    }

    public static class MonoSingleton
    {
        /// <summary>
        /// Set when the application quits; singletons may be gone then.
        /// </summary>
        public static bool isApplicationQuit { get; set; }
    }

    /// <summary>
    /// Component singleton: the scene's instance, or a new object at the attribute's path (or named after T).
    /// </summary>
    public class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        protected static T s_Instance;

        public static T S
        {
            get
            {
                if (!s_Instance)
                {
                    s_Instance = FindObjectOfType<T>();
                    if (!s_Instance)
                    {
                        s_Instance = CreateInstance();
                    }
                }
                return s_Instance;
            }
        }

        private static T CreateInstance()
        {
            TMonoSingletonAttribute attribute = (TMonoSingletonAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(TMonoSingletonAttribute));
            GameObject go = attribute != null && !string.IsNullOrEmpty(attribute.path)
                ? CreatePath(attribute.path) : new GameObject(typeof(T).Name);
            DontDestroyOnLoad(go.transform.root.gameObject);
            return go.AddComponent<T>();
        }

        private static GameObject CreatePath(string path)
        {
            string[] names = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            GameObject root = null;
            foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                if (go && go.name == names[0])
                {
                    root = go;
                    break;
                }
            }
            if (root == null)
            {
                root = new GameObject(names[0]);
            }

            Transform parent = root.transform;
            for (int i = 1; i < names.Length; ++i)
            {
                Transform child = parent.Find(names[i]);
                if (child == null)
                {
                    child = new GameObject(names[i]).transform;
                    child.SetParent(parent);
                }
                parent = child;
            }
            return parent.gameObject;
        }
    }
}
