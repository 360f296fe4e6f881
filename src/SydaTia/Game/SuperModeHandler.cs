using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class SuperModeHandler : UpgradeHandler
    {
        public SuperModeHandler()
        {
			
        }

        /// <summary>
        /// This upgrade costs no diamonds; it is unlocked by a rewarded ad.
        /// </summary>
        public override void OnUpgradeClick()
        {

			// The ad is shown, and the level paused for it, only when the effect timer has run out
			// and the "Reward0" ad is loaded.
			if (m_Info.GetTimerTime() <= 0 && TSingleton<AdsMgr>.S.GetAdInterface ("Reward0").isAdReady) {

				TMonoSingleton<LevelControl>.S.PauseLevel();

				Ixberex.DataAnalysisMgr.S.CustomEvent(AdDefine.DATA_UPGRADE_ITEM_INDEX, m_Info.Name);

				AdDisplayer.Builder ()
				           .SetOnAdShowResultCallback (OnShowAdCallBack)
				           .SetPlacementID (AdDefine.AD_PLACEMENT_UPGRADE_ITEM_REWARD)
				           .Show (AdDefine.AD_TAG_UPGRADEITEM);
			}

        }

		private void OnShowAdCallBack(bool isShowSuccess,bool isRewardSuccess,string rewardID)
		{
			// Resume on every outcome, because the level was paused before the ad.
			TMonoSingleton<LevelControl>.S.ResumeLevel();

			// The effect starts only when the ad was both shown and rewarded.
			if(isShowSuccess && isRewardSuccess)
			{
				// The record's setter ignores values that are not greater, so this +1 always
				// sticks.
				GameMgr.S.databaseModule.viewVideoCount.value += 1;

				//reward
				m_Info.ResetTimerTime();
				m_Info.StartEffect();
			}
			else
			{
			}
		}
			
    }
}
