/*
 * Revive countdown offered after a failed run. A fill image drains while counting; at half it
 * fades in a tip text, and at empty it takes the skip path, which closes this panel and opens the
 * reward panel. Watching a rewarded ad pauses the countdown; a successful reward marks the level
 * as revived, closes the panel and sends the game-start event, while a failed ad resumes the
 * countdown.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
	public class RevivePanel : AbstractPanel
	{
        [SerializeField]private Button m_VideoButton;
        [SerializeField]private Button m_SkipButton;
        [SerializeField]private Image m_FillImage;
        [SerializeField]private Text m_TipsText;
        [SerializeField]private Text m_ReviveText;
        /// <summary>
        /// Starts true so the countdown runs as soon as the panel updates.
        /// </summary>
        private bool m_IsCounting = true;
        protected override void OnUIInit()
        {
            m_VideoButton.onClick.AddListener(OnClickVideo);
            m_SkipButton.onClick.AddListener(OnClickSkip);
            Anim.PlayBreathEffect(m_ReviveText.transform, 0.3f, -1);
        }

        protected override void OnOpen()
        {
            // Resets the timer to full and makes the tip text transparent each time the panel
            // opens.
            m_FillImage.fillAmount = 1f;
            m_TipsText.color = new Color(0,0,0,0);
        }

        private void OnClickVideo()
        {
            m_IsCounting = false;
            AdDisplayer.Builder()
                    .SetOnAdShowResultCallback(OnShowAdCallBack)
                    .SetPlacementID(AdDefine.AD_PLACEMENT_REVIVE_REWARD)
                    .Show(AdDefine.AD_TAG_REVIVEPANEL);
        }

        private void OnShowAdCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                m_IsCounting = false;
                GameMgr.S.databaseModule.viewVideoCount.value++;
                TMonoSingleton<LevelControl>.S.m_HasRevive = true;
                CloseSelfPanel();
                TSingleton<EventSystem>.S.Send(EventID.OnGameStart);

            }
            else
            {
                m_IsCounting = true;
            }
        }

        private void OnClickSkip()
        {
            CloseSelfPanel();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RewardPanel);
        }

        void Update()
        {
            if (m_IsCounting)
            {
                // Drains 0.15 per second: from 1 the tip appears after about 3.3 seconds and the
                // skip fires after about 6.7 seconds.
                m_FillImage.fillAmount -= 0.15f * Time.deltaTime;
            }
            if (m_FillImage.fillAmount <= 0.5f)
            {
                OnShowTips();
            }
            if (m_FillImage.fillAmount <= 0f)
            {
                OnClickSkip();
            }
        }

        private void OnShowTips()
        {
            m_TipsText.DOFade(0.5f, 0.5f);
        }
	}
}
