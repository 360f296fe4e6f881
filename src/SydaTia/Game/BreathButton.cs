/*
 * Timed button that, once shown, pulses and drains its slider from full to empty, then hides
 * itself again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class BreathButton : MonoBehaviour
	{
        [SerializeField]
        private Slider m_Slider;

        [SerializeField]
        private Button m_Button;

        private float m_Value;
        private float m_Speed = 0.2f;

		void Start () 
		{
            this.gameObject.SetActive(false);
            // The button stays hidden until Show is called; the infinite pulse tween is started
            // once, here.
            Anim.PlayBreathEffect(this.transform, 0.2f);
		}

        public void AddListener(UnityEngine.Events.UnityAction call)
        {
            m_Button.onClick.AddListener(call);
        }
		
		void Update () 
		{
            if (m_Value == 0f)
            {
                this.gameObject.SetActive(false);
                return;
            }

            // Drains at 0.2 per second, so a full slider empties in 5 seconds.
            m_Value -= Time.deltaTime * m_Speed;
            if (m_Value <= 0)
            {
                m_Value = 0;
                this.gameObject.SetActive(false);
            }

            m_Slider.value = m_Value;
		}

        public void Show()
        {
            // Calls made while a countdown is running are ignored, so they don't restart the
            // timer.
            if (m_Value != 0)
            {
                return;
            }

            this.gameObject.SetActive(true);
            m_Value = 1f;
        }
	}
}
