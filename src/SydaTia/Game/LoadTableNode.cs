/*
 * Startup step that adds the table module in OnBegin and then polls it in OnExecute. The step
 * stays unfinished until that module reports that the tables are loaded.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// 加载表格项，该项比较耗时
    /// </summary>
    public class LoadTableNode : ExecuteNode
    {
        TableModule m_TableModule = null;
        public override void OnBegin()
        {
            Log.i("ExecuteNode:" + this.GetType().Name);
            m_TableModule = GameMgr.S.AddCom<TableModule>();
        }

        public override void OnExecute()
        {
            // OnExecute relies on OnBegin having already set m_TableModule.
            isFinish = m_TableModule.isTableLoadFinish;
        }
    }
}
