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
        public TMonoSingletonAttribute(string path)
        {
            this.path = path;
        }

        public string path { get; private set; }
    }

    public static class MonoSingleton
    {
        /// <summary>
        /// Set when the application quits; singletons may be gone then.
        /// </summary>
        public static bool isApplicationQuit { get; set; }
    }

    /// <summary>
    /// Component singleton: the scene's instance, or a new object at the attribute's path (or named after T);
    /// the path's root is reused when the scene has it.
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
            string path = attribute != null ? attribute.path : typeof(T).Name;
            int slash = path.LastIndexOf('/');
            GameObject go = new GameObject(path.Substring(slash + 1));
            if (slash > 0)
            {
                go.transform.SetParent(FindOrCreateRoot(path.Substring(0, slash)).transform);
            }
            DontDestroyOnLoad(go.transform.root.gameObject);
            return go.AddComponent<T>();
        }

        private static GameObject FindOrCreateRoot(string name)
        {
            foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                if (go && go.name == name)
                {
                    return go;
                }
            }
            return new GameObject(name);
        }
    }
}
