// Working replacement of the Ixberex framework's tag that ties a pooled object to its pool, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Put by a pool on each object it makes, so GameObjectPoolMgr.Recycle finds the pool.
    /// </summary>
    public class PoolMarker : MonoBehaviour
    {
        public string poolName;
    }
}
