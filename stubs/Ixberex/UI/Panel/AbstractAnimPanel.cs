// Working replacement of the Ixberex framework's panel with a hide step, written from its callers.
using System.Collections;

namespace Ixberex
{
    /// <summary>
    /// HideSelfWithAnim starts the hide; OnPanelHideComplete follows on the next frame if the panel
    /// is still open (nothing is drawn here, so the hide itself takes one frame). Each override
    /// closes the panel, so a second call while hiding ends in nothing.
    /// </summary>
    public class AbstractAnimPanel : AbstractPanel
    {
        protected void HideSelfWithAnim()
        {
            if (isOpen)
            {
                StartCoroutine(HideRoutine());
            }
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
        }
    }
}
