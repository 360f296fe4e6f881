// Working replacement of the Ixberex framework's self-hiding behaviour, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Setting delayTime shows the object and deactivates it that many seconds (real time) later.
    /// </summary>
    public class AutoDisableBehaviour : MonoBehaviour
    {
        private float m_LeftTime;

        public float delayTime
        {
            set
            {
                m_LeftTime = value;
                gameObject.SetActive(true);
            }
        }

        private void Update()
        {
            m_LeftTime -= Time.unscaledDeltaTime;
            if (m_LeftTime <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
