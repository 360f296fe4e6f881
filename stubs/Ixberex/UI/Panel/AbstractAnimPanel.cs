// Working replacement of the Ixberex framework's panel with a hide step, written from its callers.
using System.Collections;

namespace Ixberex
{
    /// <summary>
    /// HideSelfWithAnim starts the hide; OnPanelHideComplete follows on the next frame (nothing
    /// is drawn here, so the hide itself takes one frame). A second call while hiding is ignored.
    /// </summary>
    public class AbstractAnimPanel : AbstractPanel
    {
        private bool m_IsHiding;

        protected void HideSelfWithAnim()
        {
            if (m_IsHiding || !isOpen)
            {
                return;
            }
            m_IsHiding = true;
            StartCoroutine(HideRoutine());
        }

        protected virtual void OnPanelHideComplete()
        {
        }

        private IEnumerator HideRoutine()
        {
            yield return null;
            if (isOpen)
            {
                OnPanelHideComplete();
            }
            m_IsHiding = false;
        }
    }
}
