// Working replacement of the Ixberex framework's pool strategy interface, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// What a pool does with an object it hands out, before activating it.
    /// </summary>
    public interface IPoolStrategy
    {
        void OnAllocate(GameObject obj);
    }
}
