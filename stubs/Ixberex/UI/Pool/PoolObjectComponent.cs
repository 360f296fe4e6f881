// Working replacement of the Ixberex framework's pooled-object component, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A component of a pooled object; the pool calls OnReset2Cache when the object comes back.
    /// </summary>
    public class PoolObjectComponent : MonoBehaviour
    {
        public virtual void OnReset2Cache()
        {
        }
    }
}
