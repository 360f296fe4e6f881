/*
 * Switches a click-speed badge between a highlighted "x2" state with a breathing pulse and a
 * dimmed "x1" state with no tween.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ClickDoubleImage : MonoBehaviour 
    {
        [SerializeField]
        private Image m_ClickModeImage;

        [SerializeField]
        private Text m_SpeedText;

        private Sequence m_AnimClickImage;


        public void OnHighLight ()
        {
            // Alpha 1 means the badge is already highlighted, so calling again won't start a
            // second pulse.
            if (m_ClickModeImage.color.a != 1f)
            {
                m_SpeedText.text = "x2";
                m_ClickModeImage.color = new Color(1,1,1,1);
                // Scale is reset first because the pulse uses the current scale as its base.
                m_ClickModeImage.transform.localScale =  Vector3.one;
                m_AnimClickImage = Anim.PlayBreathEffect(m_ClickModeImage.transform, 0.3f);
            }
        }

        public void OnNormal()
        {
            m_SpeedText.text = "x1";
            m_ClickModeImage.color = new Color(1, 1, 1, 0.5f);
            m_ClickModeImage.transform.localScale = Vector3.one;
            m_AnimClickImage.Kill(false);
        }   
	}
}
