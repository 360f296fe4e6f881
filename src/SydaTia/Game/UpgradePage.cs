/*
 * Upgrade page that fills a list view with one UpgradeItem cell per row of the upgrade table,
 * binding each cell to the handler at the same index.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UpgradePage : AbstractPage
    {
        [SerializeField]private IUListView m_ListView;

        protected override void OnUIInit()
        {
           m_ListView.SetCellRenderer(OnCellRenderer);
        }

        protected override void OnOpen()
        {
            m_ListView.SetDataCount(TDUpgradeTable.dataList.Count);
        }

        protected void OnCellRenderer(Transform root, int index)
        {
            UpgradeItem item = root.GetComponent<UpgradeItem>();
			// Handler first, since SetData's refresh reads it; the handler list needs at least as
			// many entries as the table has rows.
			item.SetUpgradeHandler(this, TSingleton<UpgradeHandlerMgr>.S.upgradeHandlerList[index]);
            item.SetData(this, TSingleton<UpgradeHandlerMgr>.S.upgradeHandlerList[index].info.Name);
        }
    }
}
