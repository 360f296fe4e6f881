// Working replacement of the Ixberex framework's pool strategy for UI objects, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Given to a pool of UI objects: it hands them out under the UI root, where positions are
    /// screen pixels.
    /// </summary>
    public class UIPoolStrategy : TSingleton<UIPoolStrategy>
    {
        public void OnAllocate(GameObject obj)
        {
            obj.transform.SetParent(TMonoSingleton<UIMgr>.S.uiRoot, false);
        }
    }
}
