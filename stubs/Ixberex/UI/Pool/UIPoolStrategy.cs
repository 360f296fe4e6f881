// Working replacement of the Ixberex framework's pool strategy for UI objects, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// UI objects are handed out under the UI root, where positions are screen pixels.
    /// </summary>
    public class UIPoolStrategy : TSingleton<UIPoolStrategy>, IPoolStrategy
    {
        public void OnAllocate(GameObject obj)
        {
            obj.transform.SetParent(TMonoSingleton<UIMgr>.S.uiRoot, false);
        }
    }
}
