/*
 * Level-up reward dialog that offers a diamond payout scaled by the player's total level, either
 * taken directly or doubled by watching a rewarded ad. A mask panel is opened as a dependency when
 * it opens. Every exit path ends in an animated hide; once the hide completes the panel closes
 * itself and adds 10 to the duration of the upgrade keyed "Super Mode", whichever button was used.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class LevelUpPanel : AbstractAnimPanel
	{
        [SerializeField]private Text m_RubyLabel;
        [SerializeField]private Button m_GetButton;
        [SerializeField]private Button m_DoubleButton;
        [SerializeField]private Button m_NoButton;
        private int m_GetRubyCount;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_GetButton.onClick.AddListener(OnClickGet);
            m_DoubleButton.onClick.AddListener(OnClickBouns);
            m_NoButton.onClick.AddListener(OnClickNo);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            
            // Reward grows linearly with total level: total level 4 gives 1000 * 5 = 5000, and the
            // doubled ad reward would be 10000.
            m_GetRubyCount = 1000 * (PlayerInfoMgr.GetTotalLevel()+1);
            m_RubyLabel.text = string.Format("$ {0}",BigIntHelper.Convert2CurrencyFormat(m_GetRubyCount.ToString(), 3));
            bool isLoad = TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady;
            // Without a ready reward ad the double option is disabled and greyed and only the
            // plain get button is shown; when an ad is ready the button states are left as they
            // are.
            if(!isLoad)
            {
                m_GetButton.gameObject.SetActive(true);
                m_NoButton.gameObject.SetActive(false);
                m_DoubleButton.enabled = false;
                m_DoubleButton.GetComponent<Image>().sprite = FindSprite("ui-button-gray2");
                m_GetButton.GetComponent<Image>().sprite = FindSprite("ui-button-yellow2");
            }
        }

        private void OnClickNo()
        {
           HideSelfWithAnim();
        }

        private void OnClickGet()
        {
            m_GetButton.enabled = false;
            GetRuby(m_GetRubyCount);
        }

        private void OnClickBouns()
        {
            // Disables the plain get button so the reward cannot also be taken directly while the
            // ad runs.
            m_GetButton.enabled = false;
            AdDisplayer.Builder()
                    .SetOnAdShowResultCallback(OnShowAdCallBack)
                    .SetPlacementID(AdDefine.AD_PLACEMENT_LEVELUP_DOUBLE_REWARD)
                    .Show(AdDefine.AD_TAG_LEVELUPPANEL);
        }

        private void OnShowAdCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // Only an ad that was both shown and rewarded pays out; any other result closes the
            // panel with no diamonds.
            if (isShowSuccess && isRewardSuccess)
            {
                TSingleton<EventSystem>.S.Send(EventID.OnViewAd);
                GameMgr.S.databaseModule.viewVideoCount.value++;
                GetRuby(m_GetRubyCount*2);
            }
            else
            {
                HideSelfWithAnim();
            }
        }

        /// <summary>
        /// Logs the bonus to Umeng analytics, starts the hide animation, then credits the diamonds.
        /// </summary>
        private void GetRuby(int num)
        {
            Umeng.GA.Bonus(num,(Umeng.GA.BonusSource)AdDefine.GET_COIN_UPGRADE);
            HideSelfWithAnim();
            PlayerInfoMgr.AddDiamondCount(num);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();

            UpgradeInfo upgradeInfo = TSingleton<UpgradeHandlerMgr>.S.GetHandlerByKey("Super Mode").info;
            upgradeInfo.AddDurationTime(10);
        }
    }
}
