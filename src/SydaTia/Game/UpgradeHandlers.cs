/*
 * Concrete upgrade handlers, chosen by class name from the upgrade table. AutoShootHandler,
 * NumHandler and PowerHandler follow one path: recompute the cost, try to spend that many
 * diamonds, and only if the spend succeeds record an analytics event and raise the item's level by
 * one. BoosterHandler instead needs its timer to have run out and a rewarded ad to be ready; a
 * granted reward restarts its timer and effect.
 */
using UnityEngine;
using System.Diagnostics;

using Ixberex;
using Debug = UnityEngine.Debug;

namespace SydaTia.Game
{
    public class AutoShootHandler : UpgradeHandler
    {
        public override void OnUpgradeClick()
        {
            GetCurrentCost(data.addValue);
            // The cost is passed negated, and the event and upgrade happen only when
            // AddDiamondCount returns true.
            if (PlayerInfoMgr.AddDiamondCount(-m_NowCost))
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_UPGRADE_ITEM_INDEX, this.info.Name);
                PlayerInfoMgr.UpgradeItemById(this.info.UpgradeIndex, 1);
            }
        }
    }

    public class BoosterHandler : UpgradeHandler
    {
        public override void OnUpgradeClick()
        {
            // A click while the timer still has time left does nothing.
            if (m_Info.GetTimerTime() <= 0)
            {
                // If no rewarded ad is ready, the click does nothing and no event is recorded.
                if (!TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                {
                    return;
                }

                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_UPGRADE_ITEM_INDEX, this.info.Name);

                AdDisplayer.Builder().
                SetOnAdShowResultCallback(OnShowAdCallBack).
                SetPlacementID(AdDefine.AD_PLACEMENT_UPGRADE_ITEM_REWARD).Show(AdDefine.AD_TAG_UPGRADEITEM);
            }
        }

        void OnShowAdCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // Both the ad showing and the reward being granted are required before the video count
            // rises and the timer and effect restart.
            if (isShowSuccess && isRewardSuccess)
            {
                GameMgr.S.databaseModule.viewVideoCount.value++;
                m_Info.ResetTimerTime();
                m_Info.StartEffect();
            }
        }
    }

    public class NumHandler : UpgradeHandler
    {
        public override void OnUpgradeClick()
        {
            GetCurrentCost(data.addValue);
            // The same spend-then-upgrade path as AutoShootHandler: the level rises only if the
            // diamond spend succeeds.
            if (PlayerInfoMgr.AddDiamondCount(-m_NowCost))
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_UPGRADE_ITEM_INDEX,this.info.Name);
                PlayerInfoMgr.UpgradeItemById(this.info.UpgradeIndex,1);
            }
        }
    }

    public class PowerHandler : UpgradeHandler
    {
        public override void OnUpgradeClick()
        {
            GetCurrentCost(data.addValue);
            // The same spend-then-upgrade path: the analytics event and the level increase happen
            // only after a successful diamond spend.
            if (PlayerInfoMgr.AddDiamondCount(-m_NowCost))
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_UPGRADE_ITEM_INDEX,this.info.Name);
                PlayerInfoMgr.UpgradeItemById(this.info.UpgradeIndex, 1);
            }
        }
    }
}
