/*
 * End-of-run reward panel that shows a gold amount and lets the player collect it by watching a
 * rewarded ad, or skip it. Skipping, and a successful ad once the gold is added, start the hide
 * animation and send the game-over event; the panel closes itself once the hide finishes. A failed
 * or unrewarded ad leaves the panel open.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class RewardPanel : AbstractAnimPanel
	{
        [SerializeField]private Text m_ReawrdText;
        [SerializeField]private Button m_SkipButton;
        [SerializeField]private Button m_VideoButton;
        private int m_RewardNum;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_VideoButton.onClick.AddListener(OnClickVideo);
            m_SkipButton.onClick.AddListener(OnClickSkip);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // Example: 3 cleared maps at level 2 gives (3 * 2 + 1) * 100 = 700; with no maps
            // cleared it is still 100.
            m_RewardNum = (TMonoSingleton<LevelControl>.S.ClearMapNum * GameMgr.S.databaseModule.nowLevel.value + 1)*100;
            m_ReawrdText.text = m_RewardNum.ToString();
        }

        private void OnClickVideo()
        {
            AdDisplayer.Builder()
                    .SetOnAdShowResultCallback(OnShowAdCallBack)
                    .SetPlacementID(AdDefine.AD_PLACEMENT_UPGRADE_ITEM_REWARD)
                    .Show(AdDefine.AD_TAG_UPGRADEITEM);
        }

        private void OnShowAdCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                GameMgr.S.databaseModule.viewVideoCount.value++;
                DataClassHandler<PlayerInfo>.data.AddGoldCount(m_RewardNum);
                OnClickSkip();
            }
        }

        private void OnClickSkip()
        {
            HideSelfWithAnim();
            TSingleton<EventSystem>.S.Send(EventID.OnGameOver);
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
	}
}
