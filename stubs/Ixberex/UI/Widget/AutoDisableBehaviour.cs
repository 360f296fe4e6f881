// Working replacement of the Ixberex framework's self-hiding behaviour, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Deactivates its object delayTime seconds (real time) after it is enabled. Setting
    /// delayTime shows the object and starts the count again.
    /// </summary>
    public class AutoDisableBehaviour : MonoBehaviour
    {
        [SerializeField] private float m_DelayTime = 1f;

        private float m_LeftTime;

        public float delayTime
        {
            get { return m_DelayTime; }
            set
            {
                m_DelayTime = value;
                m_LeftTime = value;
                gameObject.SetActive(true);
            }
        }

        private void OnEnable()
        {
            m_LeftTime = m_DelayTime;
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
