/*
 * Reward popup that offers a base ruby grant, or twice that grant after a rewarded ad. Opening the
 * panel computes the grant from the player's total level. When no ad is ready, it grays out the ad
 * button. Both grant paths go through GetRuby, which reports the bonus, starts the hide animation
 * and adds diamonds. The panel closes itself when the hide animation completes.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BounsPanel : AbstractAnimPanel
    {
        [SerializeField] private Text m_RubyLabel;
        [SerializeField] private Button m_GetButton;
        [SerializeField] private Button m_BounsButton;
        [SerializeField] private Button m_NoButton;

        private int m_GetRubyCount;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_GetButton.onClick.AddListener(OnCLickGet);
            m_BounsButton.onClick.AddListener(OnClickBouns);
            m_NoButton.onClick.AddListener(OnCLickNo);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);

            // The grant grows with progress: total level 0 gives 2000, and level 2 gives 6000.
            m_GetRubyCount = 2000 * (PlayerInfoMgr.GetTotalLevel() + 1);
            m_RubyLabel.text = string.Format("$ {0}", BigIntHelper.Convert2CurrencyFormat(m_GetRubyCount.ToString(), 3));

            // Buttons change only in the no-ad case; with an ad ready, the prefab's default button
            // states are kept.
            bool isAdReady = AdsMgr.S.GetAdInterface("Reward0").isAdReady;
            if (isAdReady == false)
            {
                m_GetButton.gameObject.SetActive(true);
                m_NoButton.gameObject.SetActive(false);
                m_BounsButton.enabled = false;
                m_BounsButton.GetComponent<Image>().sprite = FindSprite("ui-button-gray2");
                m_GetButton.GetComponent<Image>().sprite = FindSprite("ui-button-yellow2");
            }
        }

        private void OnCLickNo()
        {
            HideSelfWithAnim();
        }

        private void OnCLickGet()
        {
            // Disabling the button stops a second click from granting twice.
            m_GetButton.enabled = false;
            GetRuby(m_GetRubyCount);
        }

        private void OnClickBouns()
        {
            // The plain grant is blocked while the ad runs, so the player can't collect both
            // rewards.
            m_GetButton.enabled = false;
            AdDisplayer.Builder()
                .SetOnAdShowResultCallback(OnShowAdCallBack)
                .SetPlacementID(AdDefine.AD_PLACEMENT_BOUNS_REWARD)
                .Show(AdDefine.AD_TAG_BOUNSPANEL);
        }

        private void OnShowAdCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // Both flags must be true; a skipped or failed ad closes the panel with nothing
            // granted.
            if (isShowSuccess && isRewardSuccess)
            {
                EventSystem.S.Send(EventID.OnViewAd);

                GameMgr.S.databaseModule.viewVideoCount.value += 1;

                // The ad doubles the base grant, e.g. 10000 becomes 20000.
                GetRuby(m_GetRubyCount * 2);
            }
            else
            {
                HideSelfWithAnim();
            }
        }

        private void GetRuby(int num)
        {
            // Reports the amount to Umeng analytics, then starts hiding before the diamonds are
            // added.
            Umeng.GA.Bonus(num, (Umeng.GA.BonusSource)AdDefine.GET_COIN_BOUNS);
            HideSelfWithAnim();
            PlayerInfoMgr.AddDiamondCount(num);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();

            CloseSelfPanel();
        }
    }
}
