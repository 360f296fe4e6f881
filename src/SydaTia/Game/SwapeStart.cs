/*
 * Animates a swipe hint. Start runs a looping effect on the tip text, and Update sweeps the finger
 * slider back and forth between 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class SwapeStart : MonoBehaviour
    {
        [SerializeField]
        Slider m_FingerSlider;
        [SerializeField]
        Text m_TipText;

        float m_MoveSpeed = 0.7f;
        bool isRight = true;

        void Start()
        {
            Anim.PlayGamePlayEffect(m_TipText.transform, 10, 0.1f, -1);
        }

        void Update()
        {
            // At 0.7 per second one sweep takes about 1.4 seconds. The direction flips at each
            // end, which relies on the slider clamping its value to its 0 to 1 range.
            if (isRight)
            {
                m_FingerSlider.value += m_MoveSpeed * Time.deltaTime;
                if (m_FingerSlider.value >= 1)
                {
                    isRight = false;
                }
            }
            else
            {
                m_FingerSlider.value -= m_MoveSpeed * Time.deltaTime;
                if (m_FingerSlider.value <= 0)
                {
                    isRight = true;
                }
            }
        }
    }
}
