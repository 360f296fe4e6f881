// Working replacement of the Ixberex framework's pool manager, written from its callers.
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Pools by name; their roots are children of this object.
    /// </summary>
    public class GameObjectPoolMgr : TMonoSingleton<GameObjectPoolMgr>
    {
        private Dictionary<string, GameObjectPool> m_PoolMap = new Dictionary<string, GameObjectPool>();

        /// <summary>
        /// A pool of that name already made is returned as it is.
        /// </summary>
        public GameObjectPool CreatePool(string poolName, GameObject prefab, int maxCount, int initCount, UIPoolStrategy strategy = null)
        {
            GameObjectPool pool;
            if (m_PoolMap.TryGetValue(poolName, out pool))
            {
                return pool;
            }

            if (prefab == null)
            {
                Log.e("GameObjectPoolMgr: no prefab for pool " + poolName);
                return null;
            }

            pool = new GameObjectPool(poolName, prefab, maxCount, initCount, strategy, transform);
            m_PoolMap.Add(poolName, pool);
            return pool;
        }

        public void AddPool(string poolName, GameObject prefab, int maxCount, int initCount)
        {
            CreatePool(poolName, prefab, maxCount, initCount);
        }

        public GameObject Allocate(string poolName)
        {
            GameObjectPool pool;
            if (!m_PoolMap.TryGetValue(poolName, out pool))
            {
                Log.e("GameObjectPoolMgr: no pool " + poolName);
                return null;
            }
            return pool.Allocate();
        }

        /// <summary>
        /// Gives the object back to the pool that made it; an object of no pool is destroyed.
        /// </summary>
        public void Recycle(GameObject obj)
        {
            if (!obj)
            {
                return;
            }

            PoolMarker marker = obj.GetComponent<PoolMarker>();
            GameObjectPool pool;
            if (marker == null || !m_PoolMap.TryGetValue(marker.poolName, out pool))
            {
                Log.w("GameObjectPoolMgr: " + obj.name + " is from no pool, destroyed.");
                Destroy(obj);
                return;
            }
            pool.Recycle(obj);
        }
    }
}
