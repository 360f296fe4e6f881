/*
 * Handles a click on the shoot-speed upgrade. It charges the current cost as a negative diamond
 * change, and only if the balance covers it does it log the analytics event and raise the item one
 * level. If the balance is too low, nothing happens.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class ShootSpeedHandler : UpgradeHandler
    {
        public ShootSpeedHandler()
        {

        }

        public override void OnUpgradeClick()
        {
            GetCurrentCost(m_Data.addValue);
            if(PlayerInfoMgr.AddDiamondCount(-m_NowCost))
            {
                Ixberex.DataAnalysisMgr.S.CustomEvent(AdDefine.DATA_UPGRADE_ITEM_INDEX,m_Info.Name);
                PlayerInfoMgr.UpgradeItemById(m_Info.UpgradeIndex,1);
            }
            else
            {
            }
        }
    }
}
