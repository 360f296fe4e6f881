/*
 * Scene view for the block grid. It registers itself on LevelControl, builds a
 * GridCoordinateSystem one row taller than the level grid, and listens for OnGenerateNewBlock and
 * OnBlockMoveDown. Records without a Block get a pooled prefab named in TDBlockTable, placed
 * without animation. A move-down event tweens every bound block to its record's cell, and each
 * frame of a running level drives every bound block's hit flash.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class BlocksView : LevelComponment
    {
        [SerializeField]
        private Vector2 m_ViewSize;

        [SerializeField]
        public Transform m_BlockRoot;

        GridCoordinateSystem m_GridCoordinateSystem;
        private BlockInfoHandler m_Handler;

        /// <summary>
        /// Fetched lazily from blockControl on first use, so that handler must exist by then.
        /// </summary>
        protected BlockInfoHandler handler
        {
            get
            {
                if (m_Handler == null)
                {
                    m_Handler = levelControl.blockControl.blockInfoHandler;
                }
                return m_Handler;
            }
        }

        protected override void OnLevelComponmentInit()
        {
            levelControl.blockView = this;

            m_GridCoordinateSystem = new GridCoordinateSystem();
            Ixberex.Vector2Int actGridsize = levelControl.gridSize;
            // One extra row lets a record at row gridSize.y still map inside the view: a 7 by 9
            // grid is laid out as 7 by 10 cells.
            actGridsize.y += 1;
            m_GridCoordinateSystem.SetGridAndViewSize(actGridsize, m_ViewSize);

            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnGenerateNewBlock, OnGenerateNewBlock);
            TSingleton<EventSystem>.S.Register<EventID>(EventID.OnBlockMoveDown, OnBlockMoveDown);
        }
        public override void OnLevelClean()
        {
            //清理的时候不要用 bindBlockHandler 因为 Recycle2Cache 的时候会移除 block 导致出问题
            //仅仅只是 Sync 是不够的，再次开始游戏的时候还是会出错 只能循环清理
            for (int i = m_BlockRoot.childCount - 1; i >= 0; i--)
            {
                _ = m_BlockRoot.GetChild(i).GetComponent<Block>().GetBlockInfo().a;
                Ixberex.TMonoSingleton<GameObjectPoolMgr>.S.Recycle(m_BlockRoot.GetChild(i).gameObject);
            }
        }

        public void SyncAllBlockCountLabel()
        {
            List<BlockInfo> blockInfoList = handler.blockInfoList;
            for (int i = blockInfoList.Count - 1; i >= 0; i--)
            {
                Block b = blockInfoList[i].GetBindBlock();
                if (b != null)
                {
                    b.SyncCountLabel();
                }
            }
        }

        /// <summary>
        /// Binds a Block to each record that lacks one, then recolours every block, since new
        /// counts can raise the maximum used for colouring.
        /// </summary>
        protected void OnGenerateNewBlock(int key, params object[] args)
        {
            List<BlockInfo> blockInfoList = handler.blockInfoList;
            for (int i = blockInfoList.Count - 1; i >= 0; i--)
            {
                if (blockInfoList[i].GetBindBlock() == null)
                {
                    BindBlock2Info(blockInfoList[i]);
                }
            }

            AdjustBlockColor();
        }

        protected void AdjustBlockColor()
        {
            // One above the highest count, so counts up to 12 give 13.
            TSingleton<ColorControl>.S.maxBlockCount = handler.maxBlockCount + 1;

            List<BlockInfo> blockInfoList = handler.blockInfoList;
            for (int i = blockInfoList.Count - 1; i >= 0; i--)
            {
                Block b = blockInfoList[i].GetBindBlock();
                if (b != null)
                {
                    b.AdjustColor();
                }
            }
        }

        /// <summary>
        /// A record whose id is missing from TDBlockTable is logged and left unbound. Otherwise the
        /// block receives its record before it is parented and placed, and its first placement is
        /// not animated.
        /// </summary>
        protected void BindBlock2Info(BlockInfo info)
        {
            TDBlock data = TDBlockTable.GetData(info.GetBlockID());
            if (data == null)
            {
                Log.e("Invalid Block ID.:" + info.a);
                return;
            }

            GameObject obj = TMonoSingleton<GameObjectPoolMgr>.S.Allocate(data.prefabName);
            if (obj == null)
            {
                Debug.LogError(data.prefabName);
            }
            Block b = obj.GetComponent<Block>();
            info.SetBindBlock(b);
            b.SetBlockInfo(info);

            obj.transform.SetParent(m_BlockRoot);
            b.SyncPosition(m_GridCoordinateSystem, false);
        }

        /// <summary>
        /// Counts the child objects under the block root; BlockInfoHandler.CheckEmpty reads this as
        /// the number of blocks on screen.
        /// </summary>
        public int GetBlockCount()
        {
            return m_BlockRoot.childCount;
        }

        /// <summary>
        /// Tweens each bound block to its record's current cell; a block already at that cell keeps
        /// any move that is still running.
        /// </summary>
        protected void OnBlockMoveDown(int key, params object[] args)
        {
            List<BlockInfo> blockInfoList = handler.blockInfoList;
            for (int i = blockInfoList.Count - 1; i >= 0; i--)
            {
                if (blockInfoList[i].GetBindBlock() != null)
                {
                    blockInfoList[i].GetBindBlock().SyncPosition(m_GridCoordinateSystem, true);
                }
            }
        }

        /// <summary>
        /// The hit-flash countdown runs only while a level exists and is running.
        /// </summary>
        protected void Update()
        {
            if (levelControl == null) { return; }
            if (levelControl.isLevelRunning == false)
            {
                return;
            }
            
            List<BlockInfo> blockInfoList = handler.blockInfoList;
            for (int i = blockInfoList.Count - 1; i >= 0; i--)
            {
                if (blockInfoList[i].GetBindBlock() != null)
                {
                    blockInfoList[i].GetBindBlock().CheckHitEffect();
                }
            }
        }
    }
}
