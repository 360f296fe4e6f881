// Working replacement of the Ixberex framework's GameObject pool, written from its callers.
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Copies of one prefab: cached objects sit inactive under the pool's root; Allocate hands one
    /// out active (a new copy when the cache is empty), Recycle takes it back.
    /// </summary>
    public class GameObjectPool
    {
        private string m_PoolName;
        private GameObject m_Prefab;
        private int m_MaxCount;
        private UIPoolStrategy m_Strategy;
        private Transform m_Root;
        private List<GameObject> m_CacheList = new List<GameObject>();

        public GameObjectPool(string poolName, GameObject prefab, int maxCount, int initCount, UIPoolStrategy strategy, Transform parent)
        {
            m_PoolName = poolName;
            m_Prefab = prefab;
            m_MaxCount = maxCount;
            m_Strategy = strategy;
            m_Root = new GameObject("Pool_" + poolName).transform;
            m_Root.SetParent(parent, false);

            for (int i = 0; i < initCount; ++i)
            {
                GameObject obj = CreateObject();
                obj.SetActive(false);
                m_CacheList.Add(obj);
            }
        }

        public string poolName
        {
            get { return m_PoolName; }
        }

        public GameObject Allocate()
        {
            GameObject obj;
            if (m_CacheList.Count > 0)
            {
                obj = m_CacheList[m_CacheList.Count - 1];
                m_CacheList.RemoveAt(m_CacheList.Count - 1);
            }
            else
            {
                obj = CreateObject();
            }

            if (m_Strategy != null)
            {
                m_Strategy.OnAllocate(obj);
            }
            obj.SetActive(true);
            return obj;
        }

        /// <summary>
        /// Resets the object's PoolObjectComponents, then caches it inactive under the pool root,
        /// or destroys it when the cache is full.
        /// </summary>
        public void Recycle(GameObject obj)
        {
            if (!obj || m_CacheList.Contains(obj))
            {
                return;
            }

            PoolObjectComponent[] components = obj.GetComponents<PoolObjectComponent>();
            for (int i = 0; i < components.Length; ++i)
            {
                components[i].OnReset2Cache();
            }

            if (m_CacheList.Count >= m_MaxCount)
            {
                Object.Destroy(obj);
                return;
            }

            obj.SetActive(false);
            obj.transform.SetParent(m_Root);
            m_CacheList.Add(obj);
        }

        /// <summary>
        /// Destroys every cached object; objects handed out are not touched.
        /// </summary>
        public void RemoveAllObject()
        {
            for (int i = 0; i < m_CacheList.Count; ++i)
            {
                Object.Destroy(m_CacheList[i]);
            }
            m_CacheList.Clear();
        }

        private GameObject CreateObject()
        {
            GameObject obj = Object.Instantiate(m_Prefab, m_Root);
            obj.AddComponent<PoolMarker>().poolName = m_PoolName;
            return obj;
        }
    }
}
