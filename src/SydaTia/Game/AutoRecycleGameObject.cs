/*
 * Returns its object to the pool m_DelayTime seconds after each enable, using a handle from the
 * Timer singleton. Disabling cancels the pending timer, and setting delayTime restarts the
 * countdown from that moment.
 */
namespace SydaTia.Game
{
    using Ixberex;
    using UnityEngine;

    /// <summary>
    /// 自动回收游戏对象
    /// </summary>
    public class AutoRecycleGameObject : MonoBehaviour
    {
        [SerializeField]
        private float m_DelayTime = 1.0f;

        public float delayTime
        {
            get { return m_DelayTime; }
            set {
                m_DelayTime = value;
                StartTimer();
            }
        }

        /// <summary>
        /// -1 marks that no timer is pending.
        /// </summary>
        int m_Timer = -1;

        void OnEnable()
        {
            StartTimer();
        }

        private void StartTimer()
        {
            if(m_Timer > 0)
                CancelTimer();

            m_Timer = TMonoSingleton<Ixberex.Timer>.S.Post2Scale(OnTimerTick, m_DelayTime);
        }

        private void OnTimerTick(int tick)
        {
            CancelTimer();
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }

        void OnDisable()
        {
            CancelTimer();
        }

        private void CancelTimer()
        {
            // While the application is quitting, no call reaches the Timer singleton and the
            // handle is left as it is.
            if (MonoSingleton.isApplicationQuit)
                return;

            if (m_Timer > 0)
            {
                TMonoSingleton<Ixberex.Timer>.S.Cancel(m_Timer);
                m_Timer = -1;
            }
        }
    }
}
