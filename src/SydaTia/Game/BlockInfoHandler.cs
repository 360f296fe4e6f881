/*
 * Holds the level's live BlockInfo records in a list, plus a row-by-column map that Sync rebuilds
 * from that list. The map is only as current as the last Sync. The row, column and radius queries
 * read the map, while MoveDown and maxBlockCount read the list. CleanInvalidBlockInfo empties both
 * and recycles the Blocks of records whose count has run out.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class BlockInfoHandler
	{
        /// <summary>
        /// Lowest occupied row found by the last Sync; it equals the row count when no record lies
        /// inside the grid.
        /// </summary>
        private int m_BottomIndex;
        private Vector2Int m_Size;
        /// <summary>
        /// Indexed [y, x], rows first, and sized from the constructor's size.
        /// </summary>
        private BlockInfo[,] m_InfoMap;
        /// <summary>
        /// World units per second used by UpdatePos.
        /// </summary>
        private float m_MoveDownSpeed = 0.2f;

        private List<BlockInfo> m_BlockInfoList;

		public BlockInfoHandler (Vector2Int size)
		{
            m_Size = size;
            m_BlockInfoList = new List<BlockInfo>(m_Size.x * m_Size.y);
            m_InfoMap = new BlockInfo[m_Size.y, m_Size.x];
		}

        public List<BlockInfo> blockInfoList
        {
            get { return m_BlockInfoList; }
        }
        /// <summary>
        /// The largest count among all records, but never below 1, even for an empty list or
        /// all-zero counts.
        /// </summary>
        public int maxBlockCount
        {
            get
            {
                int retCount = 1;
                for (int i = m_BlockInfoList.Count - 1; i >= 0; i--)
                {
                    if (m_BlockInfoList[i].GetBlockCount() > retCount)
                    {
                        retCount = m_BlockInfoList[i].GetBlockCount();

                    }
                }
                return retCount;
            }
        }

        public void Reset()
        {
            CleanInvalidBlockInfo();
        }

        /// <summary>
        /// Reports empty when there are no records or BlocksView has no block children. Otherwise
        /// it is empty only if no record names a boomEffect.
        /// </summary>
        public bool CheckEmpty()
        {
            if (m_BlockInfoList.Count <= 0 || TMonoSingleton<LevelControl>.S.blockView.GetBlockCount() == 0)
            {
                return true;
            }
            for (int i = m_BlockInfoList.Count - 1; i >=  0; i--)
            {
                if(!string.IsNullOrEmpty(m_BlockInfoList[i].boomEffect) )
                {
                    return false;
                }
            }
            return true;
        }

        public void AddBlockInfo(BlockInfo info)
        {
            m_BlockInfoList.Add(info);
        }

        public void AddBlockInfo(List<BlockInfo> infos)
        {
            m_BlockInfoList.AddRange(infos);
        }

        /// <summary>
        /// Clears the map, recycles the bound Block of each record with a count of zero or below,
        /// then drops every record. This expects each spent record to still have a bound Block.
        /// </summary>
        public void CleanInvalidBlockInfo()
        {
            for (int h = m_InfoMap.GetLength(0) - 1; h >= 0; h--)
            {
                for (int w = m_InfoMap.GetLength(1) - 1; w >= 0; w--)
                {
                    m_InfoMap[h, w] = null;
                }
            }

            for (int i = m_BlockInfoList.Count - 1; i >= 0; i--)
            {
                if (m_BlockInfoList[i].GetBlockCount() <= 0)
                {
                    //删除的会，没调用 Recycle2Cache 所以这里需要
                    m_BlockInfoList[i].GetBindBlock().Recycle2Cache();
                }
            }
            m_BlockInfoList.Clear();
        }

        /// <summary>
        /// Rows outside 0 to height - 1 are skipped, so such records stay in the list but are left
        /// off the map. The loop runs backwards, so when two records share a cell, the one earlier
        /// in the list wins.
        /// </summary>
        public void Sync()
        {
            for (int h = m_InfoMap.GetLength(0) - 1; h >= 0; h--)
            {
                for (int w = m_InfoMap.GetLength(1) - 1; w >= 0; w--)
                {
                    m_InfoMap[h, w] = null;
                }
            }

            int maxH = m_Size.y;

            m_BottomIndex = m_Size.y;
            for (int i = m_BlockInfoList.Count - 1; i >= 0; i--)
            {
                BlockInfo info = m_BlockInfoList[i];
                int indexX = info.GetBlockIndexX();
                int indexY = info.GetBlockIndexY();
                if (indexY >= maxH ||  indexY  < 0)
                {
                    continue;
                }

                if (indexY < m_BottomIndex)
                {
                    m_BottomIndex = indexY;
                }

                m_InfoMap[indexY, indexX] = info;

            }
        }

        /// <summary>
        /// Lowers the row of every record at row 0 or above by y; records already below row 0 stay
        /// where they are. The map is untouched, so Sync must run before the map queries see the
        /// new rows.
        /// </summary>
        public void MoveDown(int y)
        {
            for (int i = m_BlockInfoList.Count - 1; i >= 0; i--)
            {
                if (m_BlockInfoList[i].GetBlockIndexY() < 0) { continue; }

                if (BlockType.MoveDown ( m_BlockInfoList[i].GetBlockType() ) )
                {
                    m_BlockInfoList[i].SubBlockIndexY(y);
                }
            }
        }

        /// <summary>
        /// Returns row y's mapped records from right to left; y must be a valid row index.
        /// </summary>
        public List<BlockInfo> GetBlockInfosByY(int y)
        {
            List<BlockInfo> retList = new List<BlockInfo>();
            for (int x = m_InfoMap.GetLength(1) - 1; x >= 0; x--)
            {
                if (m_InfoMap[y, x] != null)
                {
                    retList.Add(m_InfoMap[y, x]);
                }
            }

            return retList;
        }

        /// <summary>
        /// Returns column x's mapped records from top to bottom; x must be a valid column index.
        /// </summary>
        public List<BlockInfo> GetBlockInfosByX(int x)
        {
            List<BlockInfo> retList = new List<BlockInfo>();
            for (int y = m_InfoMap.GetLength(0) - 1; y >= 0; y--)
            {
                if (m_InfoMap[y, x] != null)
                {
                    retList.Add(m_InfoMap[y, x]);
                }
            }

            return retList;
        }

        /// <summary>
        /// Scans the square from x - r to x + r and y - r to y + r, clipped to the grid. With r = 1
        /// at (0, 0), only (0, 0), (1, 0), (0, 1) and (1, 1) are checked.
        /// </summary>
        public List<BlockInfo> GetBlockInfosByRadius(int x, int y, int r)
        {
            List<BlockInfo> retList = new List<BlockInfo>();
            for (var i = x - r; i <= (x + r); i++)
            {
                for ( var j = y - r; j <= (y + r); j++)
                {
                    if (i >= 0 && i <= (m_InfoMap.GetLength(1) - 1)
                        &&j >= 0 && j <= (m_InfoMap.GetLength(0) - 1)
                        )
                    {
                        if (m_InfoMap[j, i] != null)
                        {
                            retList.Add(m_InfoMap[j, i]);
                        }                        
                    }
                }

            }

            return retList;
        }

        /// <summary>
        /// Slides each mapped block down in world space by 0.2 times deltaTime per call, about
        /// 0.0033 units on a 60 fps frame. The record's row is not changed.
        /// </summary>
        public void UpdatePos()
        {
            float offset = m_MoveDownSpeed * Time.deltaTime;
            for (int i = m_InfoMap.GetLength(0) - 1; i >= 0; i--)
            {
                for (int j = m_InfoMap.GetLength(1) - 1; j >= 0; j--)
                {
                    if (m_InfoMap[i, j] != null && m_InfoMap[i, j].GetBindBlock() != null)
                    {
                        Block b = m_InfoMap[i, j].GetBindBlock();
                        b.transform.position = new Vector3(b.transform.position.x, b.transform.position.y - offset, b.transform.position.z);
                    }
                }
            }


        }
	}
	
}
