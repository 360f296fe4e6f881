/*
 * Handles a click on the speed upgrade. It charges the current cost through AddDiamondCount, which
 * refuses an overdraw, and only on success logs the event and adds one level to the item.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class SpeedHandler : UpgradeHandler
    {
        public SpeedHandler()
        {

        }

        public override void OnUpgradeClick()
        {
            GetCurrentCost(m_Data.addValue);
            if(PlayerInfoMgr.AddDiamondCount(-m_NowCost))
            {
                Ixberex.DataAnalysisMgr.S.CustomEvent(AdDefine.DATA_UPGRADE_ITEM_INDEX, m_Info.Name);
                PlayerInfoMgr.UpgradeItemById(m_Info.UpgradeIndex,1);
            }
            else
            {
            }
        }
    }
}
