// Working replacement of the Ixberex framework's float message panel, written from its callers.
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Stays open; each message given to it is shown for two seconds (real time). An open without
    /// a message leaves the text as it is (hidden in the prefab).
    /// </summary>
    public class FloatMessagePanel : AbstractPanel
    {
        private const float SHOW_TIME = 2f;

        [SerializeField] private Text m_MessageText;

        private float m_LeftTime;

        protected override void OnPanelOpen(params object[] args)
        {
            if (args == null)
            {
                return;
            }

            m_MessageText.text = args[0].ToString();
            m_MessageText.gameObject.SetActive(true);
            m_LeftTime = SHOW_TIME;
        }

        private void Update()
        {
            if (m_LeftTime <= 0)
            {
                return;
            }

            m_LeftTime -= Time.unscaledDeltaTime;
            if (m_LeftTime <= 0)
            {
                m_MessageText.gameObject.SetActive(false);
            }
        }
    }
}
