/*
 * Drives one mode button's face. It shows either a countdown label or a video image, never both,
 * and formats the countdown as minutes and seconds. A separate "lengthen" state slides the video
 * image sideways and shows an extra label.
 */
using DG.Tweening;
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CDModeHandler : BaseModeHandler
    {
        [SerializeField]
        Image m_VideoImg;

		[SerializeField]
		Text m_CDLabel;

        [SerializeField]
        Text m_lengthenLabel;

        /// <summary>
        /// True shows the countdown label and hides the video image; false does the reverse.
        /// </summary>
        public void SetIsCD(bool iscd)
        {
            if (iscd)
            {
                m_CDLabel.gameObject.SetActive(true);
                m_VideoImg.gameObject.SetActive(false);
            }
            else
            {
                m_CDLabel.gameObject.SetActive(false);
                m_VideoImg.gameObject.SetActive(true);
            }
        }

        public void UpdateCDTime(int time)
		{
			// Whole seconds are split into minutes and zero-padded seconds, so 125 becomes "2:05".
			m_CDLabel.text = string.Format ("{0}:{1:D2}", time / 60, time % 60);
		}

        public void SetIsLengthen(bool isLengthen)
        {
            if (isLengthen)
            {
                // Only x changes (to -40 here, back to 0 below); y and z are copied from the
                // current local position.
                m_VideoImg.gameObject.transform.localPosition = new Vector3(-40, m_VideoImg.gameObject.transform.localPosition.y, m_VideoImg.gameObject.transform.localPosition.z);
                m_lengthenLabel.gameObject.SetActive(true);
            }
            else
            {
                m_VideoImg.gameObject.transform.localPosition = new Vector3(0, m_VideoImg.gameObject.transform.localPosition.y, m_VideoImg.gameObject.transform.localPosition.z);
                m_lengthenLabel.gameObject.SetActive(false);
            }
        }
	}
}
